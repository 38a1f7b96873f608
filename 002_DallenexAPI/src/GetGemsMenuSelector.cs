/*
 * Moves focus through the gem purchase list. SmallGems, LargeGems and HugeGems form a fixed
 * column, with FreeGems and DoubleDeal as optional rows below it, and Back sits to the left. LEFT
 * from any item goes to Back, and RIGHT from Back always goes to SmallGems. The optional rows are
 * entered only after an IsActive check, so reaching DoubleDeal from above depends on whether
 * FreeGems is shown.
 */
using UnityEngine;

public class GetGemsMenuSelector : MenuSelector
{
	protected override void UpdateDirection()
	{
		base.UpdateDirection();
		if (this.directionChange != DirectionChange.NONE)
		{
			if (this.currentPoint.id == "SmallGems")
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
					this.ChangePoint(this.GetPointById("LargeGems"));
				}
			}
			else if (this.currentPoint.id == "LargeGems")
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
					this.ChangePoint(this.GetPointById("SmallGems"));
				}
				else if (this.directionChange == DirectionChange.DOWN)
				{
					this.ChangePoint(this.GetPointById("HugeGems"));
				}
			}
			else if (this.currentPoint.id == "HugeGems")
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
					this.ChangePoint(this.GetPointById("LargeGems"));
				}
				else if (this.directionChange == DirectionChange.DOWN)
				{
					// DOWN tries FreeGems, then DoubleDeal. With both hidden, HugeGems is the
					// bottom and focus does not move.
					if (this.GetPointById("FreeGems").IsActive())
					{
						this.ChangePoint(this.GetPointById("FreeGems"));
					}
					else if (this.GetPointById("DoubleDeal").IsActive())
					{
						this.ChangePoint(this.GetPointById("DoubleDeal"));
					}
				}
			}
			else if (this.currentPoint.id == "FreeGems")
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
					this.ChangePoint(this.GetPointById("HugeGems"));
				}
				else if (this.directionChange == DirectionChange.DOWN)
				{
					// FreeGems can only move down to DoubleDeal, and only when DoubleDeal is
					// active.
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
					// UP skips a hidden FreeGems. Example: with FreeGems inactive and HugeGems
					// active, UP goes from DoubleDeal straight to HugeGems; if both fail IsActive,
					// focus stays.
					if (this.GetPointById("FreeGems").IsActive())
					{
						this.ChangePoint(this.GetPointById("FreeGems"));
					}
					else if (this.GetPointById("HugeGems").IsActive())
					{
						this.ChangePoint(this.GetPointById("HugeGems"));
					}
				}
				else if (this.directionChange == DirectionChange.DOWN)
				{
				}
			}
			else if (this.currentPoint.id == "Back")
			{
				// Back handles only RIGHT; every other direction leaves focus on Back.
				if (this.directionChange == DirectionChange.LEFT)
				{
				}
				else if (this.directionChange == DirectionChange.RIGHT)
				{
					this.ChangePoint(this.GetPointById("SmallGems"));
				}
				else if (this.directionChange == DirectionChange.UP)
				{
				}
				else if (this.directionChange == DirectionChange.DOWN)
				{
				}
			}
			// The direction is cleared after any handled or ignored move.
			this.directionChange = DirectionChange.NONE;
		}
	}
}
