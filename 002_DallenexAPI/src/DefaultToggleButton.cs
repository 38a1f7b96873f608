/*
 * Turns a text button into one option of a toggle group. A selected option shows its text pressed,
 * in a fixed colour with no gradient, and disables itself. Choosing an option raises onSelect with
 * itself.
 */
using System;
using UnityEngine;

public class DefaultToggleButton : DefaultButton
{
	public bool isSelected;

	public event Action<DefaultToggleButton> onSelect;

	private Color origColor;

	private bool origIsGradient;

	private Color origColor2;

	public override void Start()
	{
		base.Start();
		// The original colours are recorded before RefreshToggle changes them, so deselecting can
		// restore them.
		origColor = mainText.color;
		origIsGradient = mainText.useGradient;
		if (origIsGradient)
		{
			origColor2 = mainText.color2;
		}
		RefreshToggle();
	}

	public void RefreshToggle()
	{
		if (isSelected)
		{
			mainText.transform.localPosition = downPos;
			mainText.color = new Color(0.9098039f, 0.7882353f, 0.49019608f);
			mainText.useGradient = false;
			mainText.Commit();
		}
		else
		{
			mainText.transform.localPosition = origPos;
			mainText.color = origColor;
			mainText.useGradient = origIsGradient;
			if (mainText.useGradient)
			{
				mainText.color2 = origColor2;
			}
			mainText.Commit();
		}
		base.enabled = !isSelected;
	}

	public override void Select()
	{
		if (onSelect != null)
		{
			onSelect(this);
		}
	}
}
