/*
 * On/off option backed by the isIAPOn PlayerPrefs value, which is written as 1 or 0 when chosen.
 */
using UnityEngine;

public class DefaultToggleIAPButton : DefaultToggleButton
{
	public bool turnOn;

	public override void Start()
	{
		if (turnOn)
		{
			// A missing key counts as 1, so the on option starts selected.
			isSelected = ((PlayerPrefs.GetInt("isIAPOn", 1) == 1) ? true : false);
		}
		else
		{
			isSelected = ((PlayerPrefs.GetInt("isIAPOn", 1) == 0) ? true : false);
		}
		base.Start();
	}

	public override void Select()
	{
		PlayerPrefs.SetInt("isIAPOn", turnOn ? 1 : 0);
		base.Select();
	}
}
