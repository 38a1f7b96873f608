/*
 * Moves focus through the energy purchase list. SmallEnergy, LargeEnergy and InfiniteEnergy form a
 * fixed column, optionally followed by FreeEnergy and then DoubleDeal, with Back to the left of
 * every item. LEFT from any item jumps to Back, and RIGHT from Back always lands on SmallEnergy at
 * the top. The two optional rows are entered only after IsActive confirms them, so moves below
 * InfiniteEnergy depend on which of them are shown.
 */
using UnityEngine;

public class GetEnergyMenuSelector : MenuSelector
{
	protected override void UpdateDirection()
	{
		base.UpdateDirection();
		if (this.directionChange != DirectionChange.NONE)
		{
			if (this.currentPoint.id == "SmallEnergy")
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
					this.ChangePoint(this.GetPointById("LargeEnergy"));
				}
			}
			else if (this.currentPoint.id == "LargeEnergy")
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
					this.ChangePoint(this.GetPointById("SmallEnergy"));
				}
				else if (this.directionChange == DirectionChange.DOWN)
				{
					this.ChangePoint(this.GetPointById("InfiniteEnergy"));
				}
			}
			else if (this.currentPoint.id == "InfiniteEnergy")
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
					this.ChangePoint(this.GetPointById("LargeEnergy"));
				}
				else if (this.directionChange == DirectionChange.DOWN)
				{
					// DOWN prefers FreeEnergy, then DoubleDeal; if neither is active, focus stays
					// on InfiniteEnergy. These two calls use the string overload of ChangePoint,
					// while the rest of this method passes the point returned by GetPointById.
					if (this.GetPointById("FreeEnergy").IsActive())
					{
						this.ChangePoint("FreeEnergy");
					}
					else if (this.GetPointById("DoubleDeal").IsActive())
					{
						this.ChangePoint("DoubleDeal");
					}
				}
			}
			else if (this.currentPoint.id == "FreeEnergy")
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
					this.ChangePoint(this.GetPointById("InfiniteEnergy"));
				}
				else if (this.directionChange == DirectionChange.DOWN)
				{
					// If FreeEnergy is shown but DoubleDeal is hidden, DOWN here leaves focus
					// unchanged.
					if (this.GetPointById("DoubleDeal").IsActive())
					{
						this.ChangePoint(this.GetPointById("DoubleDeal"));
					}
				}
			}
			else if (this.currentPoint.id == "DoubleDeal")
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
					// UP mirrors the DOWN fallback. Example: with FreeEnergy hidden and DoubleDeal
					// shown, DOWN from InfiniteEnergy reaches DoubleDeal, and UP here fails the
					// FreeEnergy test and returns to InfiniteEnergy.
					if (this.GetPointById("FreeEnergy").IsActive())
					{
						this.ChangePoint(this.GetPointById("FreeEnergy"));
					}
					else if (this.GetPointById("InfiniteEnergy").IsActive())
					{
						this.ChangePoint(this.GetPointById("InfiniteEnergy"));
					}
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
					this.ChangePoint(this.GetPointById("SmallEnergy"));
				}
				else if (this.directionChange == DirectionChange.UP)
				{
				}
				else if (this.directionChange == DirectionChange.DOWN)
				{
				}
			}
			// Clearing happens for every non-NONE direction, including those that matched an empty
			// branch.
			this.directionChange = DirectionChange.NONE;
		}
	}
}
