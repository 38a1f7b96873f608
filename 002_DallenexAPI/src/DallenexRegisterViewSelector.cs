/*
 * Moves directional focus around the register form, using the direction that base.UpdateDirection
 * leaves in directionChange. The form is a vertical chain from Close through UsernameField,
 * EmailField, PasswordField, AgeField and OptInField to RegisterButton. From most points, LEFT
 * leaves the form: GoToMenu pauses this selector and highlights the overlay's menu. Points are
 * chosen with the string overload of ChangePoint, and currentPoint.id is compared with exact,
 * case-sensitive string equality.
 */
using UnityEngine;

public class DallenexRegisterViewSelector : MenuSelector
{
	protected override void Awake()
	{
		// tweenDist is set before base.Awake so the value is already in place while the base
		// initialisation runs.
		this.tweenDist = 0.08f;
		base.Awake();
		// activeLayer is assigned after base.Awake, so any value the base sets during Awake is
		// replaced with 30.
		this.activeLayer = 30;
	}

	private void GoToMenu()
	{
		// Pauses this selector first and then highlights the menu held by the DallenexOverlay
		// singleton, handing focus from the form to that menu.
		this.Pause(true);
		DallenexOverlay.instance.menu.Highlight();
	}

	protected override void UpdateDirection()
	{
		base.UpdateDirection();
		// When a direction is present, exactly one id branch and one direction branch run.
		// Directions with empty or missing branches leave focus where it is.
		if (this.directionChange != DirectionChange.NONE)
		{
			if (this.currentPoint.id == "Close")
			{
				if (this.directionChange == DirectionChange.LEFT)
				{
					this.GoToMenu();
				}
				else if (this.directionChange == DirectionChange.DOWN)
				{
					this.ChangePoint("UsernameField");
				}
			}
			else if (this.currentPoint.id == "UsernameField")
			{
				if (this.directionChange == DirectionChange.LEFT)
				{
					this.GoToMenu();
				}
				else if (this.directionChange == DirectionChange.RIGHT)
				{
				}
				else if (this.directionChange == DirectionChange.UP)
				{
					this.ChangePoint("Close");
				}
				else if (this.directionChange == DirectionChange.DOWN)
				{
					this.ChangePoint("EmailField");
				}
			}
			else if (this.currentPoint.id == "EmailField")
			{
				if (this.directionChange == DirectionChange.LEFT)
				{
					this.GoToMenu();
				}
				else if (this.directionChange == DirectionChange.RIGHT)
				{
				}
				else if (this.directionChange == DirectionChange.UP)
				{
					this.ChangePoint("UsernameField");
				}
				else if (this.directionChange == DirectionChange.DOWN)
				{
					this.ChangePoint("PasswordField");
				}
			}
			else if (this.currentPoint.id == "PasswordField")
			{
				// RIGHT and DOWN both lead to AgeField, which is the only sideways move inside the
				// form.
				if (this.directionChange == DirectionChange.LEFT)
				{
					this.GoToMenu();
				}
				else if (this.directionChange == DirectionChange.RIGHT)
				{
					this.ChangePoint("AgeField");
				}
				else if (this.directionChange == DirectionChange.UP)
				{
					this.ChangePoint("EmailField");
				}
				else if (this.directionChange == DirectionChange.DOWN)
				{
					this.ChangePoint("AgeField");
				}
			}
			else if (this.currentPoint.id == "AgeField")
			{
				// AgeField is the only field whose LEFT stays inside the form: LEFT and UP both
				// return to PasswordField instead of calling GoToMenu.
				if (this.directionChange == DirectionChange.LEFT)
				{
					this.ChangePoint("PasswordField");
				}
				else if (this.directionChange == DirectionChange.RIGHT)
				{
				}
				else if (this.directionChange == DirectionChange.UP)
				{
					this.ChangePoint("PasswordField");
				}
				else if (this.directionChange == DirectionChange.DOWN)
				{
					this.ChangePoint("OptInField");
				}
			}
			else if (this.currentPoint.id == "OptInField")
			{
				if (this.directionChange == DirectionChange.LEFT)
				{
					this.GoToMenu();
				}
				else if (this.directionChange == DirectionChange.RIGHT)
				{
				}
				else if (this.directionChange == DirectionChange.UP)
				{
					this.ChangePoint("AgeField");
				}
				else if (this.directionChange == DirectionChange.DOWN)
				{
					this.ChangePoint("RegisterButton");
				}
			}
			else if (this.currentPoint.id == "RegisterButton")
			{
				// RegisterButton ends the chain, so DOWN does nothing and UP returns to
				// OptInField.
				if (this.directionChange == DirectionChange.LEFT)
				{
					this.GoToMenu();
				}
				else if (this.directionChange == DirectionChange.RIGHT)
				{
				}
				else if (this.directionChange == DirectionChange.UP)
				{
					this.ChangePoint("OptInField");
				}
				else if (this.directionChange == DirectionChange.DOWN)
				{
				}
			}
			// This is cleared inside the non-NONE block, so a direction that reached an empty
			// branch or an unknown id is also discarded.
			this.directionChange = DirectionChange.NONE;
		}
	}
}
