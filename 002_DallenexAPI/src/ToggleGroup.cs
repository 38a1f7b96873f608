/*
 * Makes the buttons act as a single-choice group. When any one of them raises onSelect, that
 * button becomes selected, all the others are deselected, and every button then refreshes.
 */
using System;
using UnityEngine;

public class ToggleGroup : MonoBehaviour
{
	public DefaultToggleButton[] buttons;

	private void OnEnable()
	{
		// buttons must be assigned with no null entries, because each element is dereferenced.
		for (int i = 0; i < this.buttons.Length; i++)
		{
			this.buttons[i].onSelect += new Action<DefaultToggleButton>(this.OnSelect);
		}
	}

	private void OnDisable()
	{
		for (int i = 0; i < this.buttons.Length; i++)
		{
			// Removing a newly built delegate works because delegates compare equal by target and
			// method. Pairing this with OnEnable keeps a re-enabled group from adding a second
			// handler.
			this.buttons[i].onSelect -= new Action<DefaultToggleButton>(this.OnSelect);
		}
	}

	private void OnSelect(DefaultToggleButton selectedBut)
	{
		for (int i = 0; i < this.buttons.Length; i++)
		{
			DefaultToggleButton button = this.buttons[i];
			// If selectedBut is not in the array, every button ends up deselected.
			if (selectedBut == button)
			{
				button.isSelected = true;
			}
			else
			{
				button.isSelected = false;
			}
			button.RefreshToggle();
		}
	}
}
