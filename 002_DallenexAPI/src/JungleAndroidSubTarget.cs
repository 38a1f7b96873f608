/// <summary>
/// Texture compression subtarget. The value names are equivalent to the labels you see in the playerSettings->android tab.
/// </summary>
public enum JungleAndroidSubTarget
{
	/// <summary>
	/// Default is zero and therefore the value of an unset field.
	/// </summary>
	Default,
	DXT,
	PVR,
	ATC,
	ETC
}
