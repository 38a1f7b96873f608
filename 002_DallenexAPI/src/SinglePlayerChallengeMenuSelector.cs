/*
 * Moves focus among the challenge difficulties. Easy, Medium and Hard form a column, and Back sits
 * to their left. UP and DOWN step one row without wrapping, so UP at Easy and DOWN at Hard do
 * nothing. LEFT from any difficulty goes to Back, and RIGHT from Back always goes to Easy,
 * whatever row focus left from.
 */
using UnityEngine;

public class SinglePlayerChallengeMenuSelector : MenuSelector
{
	protected override void UpdateDirection()
	{
		base.UpdateDirection();
		if (this.directionChange != DirectionChange.NONE)
		{
			if (this.currentPoint.id == "Easy")
			{
				if (this.directionChange == DirectionChange.LEFT)
				{
					// LEFT sends every difficulty row to the same Back point.
					this.ChangePoint(this.GetPointById("Back"));
				}
				else if (this.directionChange == DirectionChange.RIGHT)
				{
				}
				else if (this.directionChange == DirectionChange.UP)
				{
				}
				else if (this.directionChange == DirectionChange.DOWN)
				{
					this.ChangePoint(this.GetPointById("Medium"));
				}
			}
			else if (this.currentPoint.id == "Medium")
			{
				if (this.directionChange == DirectionChange.LEFT)
				{
					this.ChangePoint(this.GetPointById("Back"));
				}
				else if (this.directionChange == DirectionChange.RIGHT)
				{
				}
				else if (this.directionChange == DirectionChange.UP)
				{
					this.ChangePoint(this.GetPointById("Easy"));
				}
				else if (this.directionChange == DirectionChange.DOWN)
				{
					this.ChangePoint(this.GetPointById("Hard"));
				}
			}
			else if (this.currentPoint.id == "Hard")
			{
				if (this.directionChange == DirectionChange.LEFT)
				{
					this.ChangePoint(this.GetPointById("Back"));
				}
				else if (this.directionChange == DirectionChange.RIGHT)
				{
				}
				else if (this.directionChange == DirectionChange.UP)
				{
					this.ChangePoint(this.GetPointById("Medium"));
				}
				else if (this.directionChange == DirectionChange.DOWN)
				{
				}
			}
			else if (this.currentPoint.id == "Back")
			{
				if (this.directionChange == DirectionChange.LEFT)
				{
				}
				else if (this.directionChange == DirectionChange.RIGHT)
				{
					// Back remembers nothing, so RIGHT always restarts at Easy; for example, Hard
					// then LEFT then RIGHT ends on Easy.
					this.ChangePoint(this.GetPointById("Easy"));
				}
				else if (this.directionChange == DirectionChange.UP)
				{
				}
				else if (this.directionChange == DirectionChange.DOWN)
				{
				}
			}
			// The direction is cleared after each non-NONE direction.
			this.directionChange = DirectionChange.NONE;
		}
	}
}
