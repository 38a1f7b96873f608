/*
 * Routes directional focus between LoginButton and RegisterButton, which sit side by side. RIGHT
 * and LEFT swap between them, and LEFT from LoginButton pauses this selector and highlights the
 * overlay menu. UP and DOWN are ignored on both points.
 */
using UnityEngine;

public class DallenexWelcomeViewSelector : MenuSelector
{
	protected override void Awake()
	{
		// This uses the same set-up order as the register view: tweenDist before base.Awake, and
		// activeLayer 30 after it.
		this.tweenDist = 0.08f;
		base.Awake();
		this.activeLayer = 30;
	}

	private void GoToMenu()
	{
		this.Pause(true);
		DallenexOverlay.instance.menu.Highlight();
	}

	protected override void UpdateDirection()
	{
		base.UpdateDirection();
		if (this.directionChange != DirectionChange.NONE)
		{
			if (this.currentPoint.id == "LoginButton")
			{
				if (this.directionChange == DirectionChange.LEFT)
				{
					this.GoToMenu();
				}
				else if (this.directionChange == DirectionChange.RIGHT)
				{
					this.ChangePoint("RegisterButton");
				}
				else if (this.directionChange == DirectionChange.UP)
				{
				}
				else if (this.directionChange == DirectionChange.DOWN)
				{
				}
			}
			else if (this.currentPoint.id == "RegisterButton")
			{
				if (this.directionChange == DirectionChange.LEFT)
				{
					this.ChangePoint("LoginButton");
				}
				else if (this.directionChange == DirectionChange.RIGHT)
				{
				}
				else if (this.directionChange == DirectionChange.UP)
				{
				}
				else if (this.directionChange == DirectionChange.DOWN)
				{
				}
			}
			this.directionChange = DirectionChange.NONE;
		}
	}
}
