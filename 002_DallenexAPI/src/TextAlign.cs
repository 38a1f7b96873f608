/// <summary>
/// Horizontal text alignment choices LEFT, CENTER or RIGHT, with LEFT as the default.
/// </summary>
public enum TextAlign {
	LEFT,
	CENTER,
	RIGHT
}
