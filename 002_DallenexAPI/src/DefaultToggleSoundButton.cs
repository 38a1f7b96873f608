/*
 * Sound on/off option that reads and toggles the global sound manager's isSoundOn state, and is
 * selected when that state equals turnOn.
 */
using UnityEngine;

public class DefaultToggleSoundButton : DefaultToggleButton
{
	public bool turnOn;

	public override void Start()
	{
		if (turnOn)
		{
			isSelected = GlobalSoundManager.GetInstance().isSoundOn;
		}
		else
		{
			isSelected = !GlobalSoundManager.GetInstance().isSoundOn;
		}
		base.Start();
	}

	public override void Select()
	{
		GlobalSoundManager.GetInstance().ToggleSound(turnOn);
		base.Select();
	}
}
