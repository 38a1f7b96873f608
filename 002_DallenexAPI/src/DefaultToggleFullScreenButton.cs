/*
 * Full-screen on/off option that is selected when the current mode matches turnOn; choosing it
 * applies turnOn before notifying listeners.
 */
using UnityEngine;

public class DefaultToggleFullScreenButton : DefaultToggleButton
{
	public bool turnOn;

	public override void Start()
	{
		if (turnOn)
		{
			isSelected = Screen.fullScreen;
		}
		else
		{
			isSelected = !Screen.fullScreen;
		}
		base.Start();
	}

	public override void Select()
	{
		Screen.fullScreen = turnOn;
		base.Select();
	}
}
