/*
 * Moves focus among Easy, Medium and Hard in a column, stepping one row at a time with UP and
 * DOWN. LEFT from any of them goes to Back, but no case handles Back as the current point.
 */
using UnityEngine;

public class TrainingGameSelector : MenuSelector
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
					// Once focus is on Back, no branch matches, so this selector makes no further
					// moves from there.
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
			// The direction is also cleared when the current point is Back or any other unlisted
			// id.
			this.directionChange = DirectionChange.NONE;
		}
	}
}
