/*
 * Maps each direction from the current main-menu point to a target, using the result of
 * base.UpdateDirection. Where a target may be hidden, the code tries a fixed preference order with
 * IsActive. Depending on the case, it then either stays put or falls back to a point it does not
 * test. LEFT from the top three column entries goes to the arrows, and from Store, Options and
 * Facebook it goes to Customise or Unlock. RIGHT from the left group returns to Multiplayer or
 * Options.
 */
using UnityEngine;

/// <summary>
/// Main menu navigation. There is a right-hand column (SinglePlayer, Multiplayer, Achievements,
/// Store, Options) with Facebook, Twitter and Dallenex in a row below it. On the left, ArrowLeft and
/// ArrowRight sit above Customise or Unlock. Several of these points can be inactive, so many moves
/// test IsActive and fall back.
/// </summary>
public class MainMenuSelector : MenuSelector
{
	protected override void UpdateDirection()
	{
		base.UpdateDirection();
		if (this.directionChange != DirectionChange.NONE)
		{
			if (this.currentPoint.id == "SinglePlayer")
			{
				if (this.directionChange == DirectionChange.LEFT)
				{
					// This is the arrow fallback: ArrowLeft if active, else ArrowRight if active,
					// else no move. SinglePlayer, Multiplayer and Achievements all use this same
					// order for LEFT.
					if (this.GetPointById("ArrowLeft").IsActive())
					{
						this.ChangePoint(this.GetPointById("ArrowLeft"));
					}
					else if (this.GetPointById("ArrowRight").IsActive())
					{
						this.ChangePoint(this.GetPointById("ArrowRight"));
					}
				}
				else if (this.directionChange == DirectionChange.RIGHT)
				{
				}
				else if (this.directionChange == DirectionChange.UP)
				{
				}
				else if (this.directionChange == DirectionChange.DOWN)
				{
					// DOWN skips a hidden Multiplayer. Example: with Multiplayer inactive,
					// SinglePlayer DOWN goes straight to Achievements, which is not tested with
					// IsActive.
					if (this.GetPointById("Multiplayer").IsActive())
					{
						this.ChangePoint(this.GetPointById("Multiplayer"));
					}
					else
					{
						this.ChangePoint(this.GetPointById("Achievements"));
					}
				}
			}
			else if (this.currentPoint.id == "Multiplayer")
			{
				if (this.directionChange == DirectionChange.LEFT)
				{
					if (this.GetPointById("ArrowLeft").IsActive())
					{
						this.ChangePoint(this.GetPointById("ArrowLeft"));
					}
					else if (this.GetPointById("ArrowRight").IsActive())
					{
						this.ChangePoint(this.GetPointById("ArrowRight"));
					}
				}
				else if (this.directionChange == DirectionChange.RIGHT)
				{
				}
				else if (this.directionChange == DirectionChange.UP)
				{
					// The UP and DOWN moves from Multiplayer are unconditional; SinglePlayer and
					// Achievements are not tested here.
					this.ChangePoint(this.GetPointById("SinglePlayer"));
				}
				else if (this.directionChange == DirectionChange.DOWN)
				{
					this.ChangePoint(this.GetPointById("Achievements"));
				}
			}
			else if (this.currentPoint.id == "Achievements")
			{
				if (this.directionChange == DirectionChange.LEFT)
				{
					if (this.GetPointById("ArrowLeft").IsActive())
					{
						this.ChangePoint(this.GetPointById("ArrowLeft"));
					}
					else if (this.GetPointById("ArrowRight").IsActive())
					{
						this.ChangePoint(this.GetPointById("ArrowRight"));
					}
				}
				else if (this.directionChange == DirectionChange.RIGHT)
				{
				}
				else if (this.directionChange == DirectionChange.UP)
				{
					// This mirrors SinglePlayer's DOWN. UP skips a hidden Multiplayer and lands on
					// SinglePlayer without testing it.
					if (this.GetPointById("Multiplayer").IsActive())
					{
						this.ChangePoint(this.GetPointById("Multiplayer"));
					}
					else
					{
						this.ChangePoint(this.GetPointById("SinglePlayer"));
					}
				}
				else if (this.directionChange == DirectionChange.DOWN)
				{
					this.ChangePoint(this.GetPointById("Store"));
				}
			}
			else if (this.currentPoint.id == "Store")
			{
				if (this.directionChange == DirectionChange.LEFT)
				{
					// From Store, Options and Facebook, LEFT reaches the lower left point:
					// Customise if active, else Unlock if active, else no move.
					if (this.GetPointById("Customise").IsActive())
					{
						this.ChangePoint(this.GetPointById("Customise"));
					}
					else if (this.GetPointById("Unlock").IsActive())
					{
						this.ChangePoint(this.GetPointById("Unlock"));
					}
				}
				else if (this.directionChange == DirectionChange.RIGHT)
				{
				}
				else if (this.directionChange == DirectionChange.UP)
				{
					this.ChangePoint(this.GetPointById("Achievements"));
				}
				else if (this.directionChange == DirectionChange.DOWN)
				{
					this.ChangePoint(this.GetPointById("Options"));
				}
			}
			else if (this.currentPoint.id == "Options")
			{
				if (this.directionChange == DirectionChange.LEFT)
				{
					if (this.GetPointById("Customise").IsActive())
					{
						this.ChangePoint(this.GetPointById("Customise"));
					}
					else if (this.GetPointById("Unlock").IsActive())
					{
						this.ChangePoint(this.GetPointById("Unlock"));
					}
				}
				else if (this.directionChange == DirectionChange.RIGHT)
				{
				}
				else if (this.directionChange == DirectionChange.UP)
				{
					this.ChangePoint(this.GetPointById("Store"));
				}
				else if (this.directionChange == DirectionChange.DOWN)
				{
					// DOWN from Options enters the bottom row at Facebook, its leftmost point.
					this.ChangePoint(this.GetPointById("Facebook"));
				}
			}
			else if (this.currentPoint.id == "Facebook")
			{
				if (this.directionChange == DirectionChange.LEFT)
				{
					if (this.GetPointById("Customise").IsActive())
					{
						this.ChangePoint(this.GetPointById("Customise"));
					}
					else if (this.GetPointById("Unlock").IsActive())
					{
						this.ChangePoint(this.GetPointById("Unlock"));
					}
				}
				else if (this.directionChange == DirectionChange.RIGHT)
				{
					// Facebook, Twitter and Dallenex form a row; LEFT and RIGHT walk along it, and
					// UP from any of them returns to Options.
					this.ChangePoint(this.GetPointById("Twitter"));
				}
				else if (this.directionChange == DirectionChange.UP)
				{
					this.ChangePoint(this.GetPointById("Options"));
				}
				else if (this.directionChange == DirectionChange.DOWN)
				{
				}
			}
			else if (this.currentPoint.id == "Twitter")
			{
				if (this.directionChange == DirectionChange.LEFT)
				{
					this.ChangePoint(this.GetPointById("Facebook"));
				}
				else if (this.directionChange == DirectionChange.RIGHT)
				{
					this.ChangePoint(this.GetPointById("Dallenex"));
				}
				else if (this.directionChange == DirectionChange.UP)
				{
					this.ChangePoint(this.GetPointById("Options"));
				}
				else if (this.directionChange == DirectionChange.DOWN)
				{
				}
			}
			else if (this.currentPoint.id == "Customise")
			{
				// Customise and Unlock have identical moves. LEFT and DOWN do nothing, RIGHT
				// returns to Options, and UP goes to the arrows using the
				// ArrowLeft-then-ArrowRight order.
				if (this.directionChange == DirectionChange.LEFT)
				{
				}
				else if (this.directionChange == DirectionChange.RIGHT)
				{
					this.ChangePoint(this.GetPointById("Options"));
				}
				else if (this.directionChange == DirectionChange.UP)
				{
					if (this.GetPointById("ArrowLeft").IsActive())
					{
						this.ChangePoint(this.GetPointById("ArrowLeft"));
					}
					else if (this.GetPointById("ArrowRight").IsActive())
					{
						this.ChangePoint(this.GetPointById("ArrowRight"));
					}
				}
				else if (this.directionChange == DirectionChange.DOWN)
				{
				}
			}
			else if (this.currentPoint.id == "Unlock")
			{
				if (this.directionChange == DirectionChange.LEFT)
				{
				}
				else if (this.directionChange == DirectionChange.RIGHT)
				{
					this.ChangePoint(this.GetPointById("Options"));
				}
				else if (this.directionChange == DirectionChange.UP)
				{
					if (this.GetPointById("ArrowLeft").IsActive())
					{
						this.ChangePoint(this.GetPointById("ArrowLeft"));
					}
					else if (this.GetPointById("ArrowRight").IsActive())
					{
						this.ChangePoint(this.GetPointById("ArrowRight"));
					}
				}
				else if (this.directionChange == DirectionChange.DOWN)
				{
				}
			}
			else if (this.currentPoint.id == "ArrowLeft")
			{
				if (this.directionChange == DirectionChange.LEFT)
				{
				}
				else if (this.directionChange == DirectionChange.RIGHT)
				{
					// RIGHT goes to ArrowRight when it is active; otherwise it jumps past the
					// missing arrow to Multiplayer, which is not tested.
					if (this.GetPointById("ArrowRight").IsActive())
					{
						this.ChangePoint(this.GetPointById("ArrowRight"));
					}
					else
					{
						this.ChangePoint(this.GetPointById("Multiplayer"));
					}
				}
				else if (this.directionChange == DirectionChange.UP)
				{
				}
				else if (this.directionChange == DirectionChange.DOWN)
				{
					// DOWN from either arrow uses the same Customise-then-Unlock order as LEFT
					// from the lower column entries.
					if (this.GetPointById("Customise").IsActive())
					{
						this.ChangePoint(this.GetPointById("Customise"));
					}
					else if (this.GetPointById("Unlock").IsActive())
					{
						this.ChangePoint(this.GetPointById("Unlock"));
					}
				}
			}
			else if (this.currentPoint.id == "ArrowRight")
			{
				if (this.directionChange == DirectionChange.LEFT)
				{
					// LEFT moves only when ArrowLeft is active; otherwise focus stays on
					// ArrowRight.
					if (this.GetPointById("ArrowLeft").IsActive())
					{
						this.ChangePoint(this.GetPointById("ArrowLeft"));
					}
				}
				else if (this.directionChange == DirectionChange.RIGHT)
				{
					// RIGHT from ArrowRight re-enters the column at Multiplayer, not SinglePlayer,
					// and does not check whether Multiplayer is active.
					this.ChangePoint(this.GetPointById("Multiplayer"));
				}
				else if (this.directionChange == DirectionChange.UP)
				{
				}
				else if (this.directionChange == DirectionChange.DOWN)
				{
					if (this.GetPointById("Customise").IsActive())
					{
						this.ChangePoint(this.GetPointById("Customise"));
					}
					else if (this.GetPointById("Unlock").IsActive())
					{
						this.ChangePoint(this.GetPointById("Unlock"));
					}
				}
			}
			else if (this.currentPoint.id == "Dallenex")
			{
				if (this.directionChange == DirectionChange.LEFT)
				{
					// Dallenex uses the string overload of ChangePoint, while its neighbours pass
					// the point from GetPointById.
					this.ChangePoint("Twitter");
				}
				else if (this.directionChange == DirectionChange.RIGHT)
				{
				}
				else if (this.directionChange == DirectionChange.UP)
				{
					this.ChangePoint("Options");
				}
				else if (this.directionChange == DirectionChange.DOWN)
				{
				}
			}
			// The direction is cleared for every non-NONE value, whether or not a move was made.
			this.directionChange = DirectionChange.NONE;
		}
	}
}
