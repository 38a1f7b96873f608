/// <summary>
/// Preset screen dimension choices, with Default at zero as the default value.
/// </summary>
public enum PresetDimension {
	Default,
	HTCLegendTall,
	HTCLegendWide,
}
