/*
 * Quality option that is selected when the current quality level equals its quality field;
 * choosing it saves that field and sets a Unity quality level.
 */
using UnityEngine;

public class DefaultToggleQualityButton : DefaultToggleButton
{
	public int quality;

	public override void Start()
	{
		// LevelFromQuality returns Unity's quality index unchanged, so that index is compared.
		int level = BMQualityManager.LevelFromQuality(QualitySettings.GetQualityLevel());
		isSelected = level == quality;
		base.Start();
	}

	public override void Select()
	{
		PlayerPrefs.SetInt("quality", quality);
		// Maps 0, 1 and 2 to levels 0, 2 and 5; any other value is saved but changes no level.
		switch (quality)
		{
		case 0:
			QualitySettings.SetQualityLevel(0);
			break;
		case 1:
			QualitySettings.SetQualityLevel(2);
			break;
		case 2:
			QualitySettings.SetQualityLevel(5);
			break;
		}
		base.Select();
	}
}
