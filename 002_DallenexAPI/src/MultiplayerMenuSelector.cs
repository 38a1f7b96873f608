/*
 * Reacts to the direction left by base.UpdateDirection. LEFT from either option goes to Back,
 * RIGHT from Back goes to PlayAsGuest, and UP and DOWN step between the two options without
 * wrapping around.
 */
using UnityEngine;

/// <summary>
/// Navigation for the multiplayer entry screen: PlayAsGuest above Dallenex, with Back to their left.
/// </summary>
public class MultiplayerMenuSelector : MenuSelector
{
	protected override void UpdateDirection()
	{
		base.UpdateDirection();
		if (this.directionChange != DirectionChange.NONE)
		{
			if (this.currentPoint.id == "PlayAsGuest")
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
					// DOWN is the only move from PlayAsGuest to Dallenex; there is no sideways
					// route between the two.
					this.ChangePoint(this.GetPointById("Dallenex"));
				}
			}
			else if (this.currentPoint.id == "Dallenex")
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
					this.ChangePoint(this.GetPointById("PlayAsGuest"));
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
					// Back always returns to PlayAsGuest, even when focus reached Back from
					// Dallenex.
					this.ChangePoint(this.GetPointById("PlayAsGuest"));
				}
				else if (this.directionChange == DirectionChange.UP)
				{
				}
				else if (this.directionChange == DirectionChange.DOWN)
				{
				}
			}
			// The direction is cleared for every non-NONE value, including the empty branches.
			this.directionChange = DirectionChange.NONE;
		}
	}
}
