/*
 * Moves focus on a three-point screen: Tournament above Friend, with Back to their left. LEFT from
 * either option jumps to Back, and RIGHT from Back always lands on Tournament. UP from Tournament
 * and DOWN from Friend do nothing, because those branches are empty.
 */
using UnityEngine;

public class MultiplayerMemberMenuSelector : MenuSelector
{
	protected override void UpdateDirection()
	{
		base.UpdateDirection();
		if (this.directionChange != DirectionChange.NONE)
		{
			if (this.currentPoint.id == "Tournament")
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
				}
				else if (this.directionChange == DirectionChange.DOWN)
				{
					this.ChangePoint(this.GetPointById("Friend"));
				}
			}
			else if (this.currentPoint.id == "Friend")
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
					this.ChangePoint(this.GetPointById("Tournament"));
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
					// Back returns to the top option rather than the option focus came from, since
					// no previous point is kept.
					this.ChangePoint(this.GetPointById("Tournament"));
				}
				else if (this.directionChange == DirectionChange.UP)
				{
				}
				else if (this.directionChange == DirectionChange.DOWN)
				{
				}
			}
			// The direction is cleared after every handled or ignored move.
			this.directionChange = DirectionChange.NONE;
		}
	}
}
