/*
 * Handles focus on a purchase screen that shows either a single BuyNow or a BuyNow1/BuyNow2 pair,
 * with GetGems below and Back at the left. The paths from Back and from GetGems test BuyNow first
 * with IsActive and then fall back to the pair, so one selector serves either layout. BuyNow and
 * BuyNow1 have no UP move, and every item sends LEFT to Back.
 */
using UnityEngine;

public class PurchaseItemMenuSelector : MenuSelector
{
	protected override void UpdateDirection()
	{
		base.UpdateDirection();
		if (this.directionChange != DirectionChange.NONE)
		{
			if (this.currentPoint.id == "BuyNow")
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
					// From the single BuyNow, DOWN goes straight to GetGems without testing it.
					this.ChangePoint(this.GetPointById("GetGems"));
				}
			}
			else if (this.currentPoint.id == "BuyNow1")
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
					// BuyNow1 reaches GetGems only through BuyNow2.
					this.ChangePoint(this.GetPointById("BuyNow2"));
				}
			}
			else if (this.currentPoint.id == "BuyNow2")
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
					this.ChangePoint(this.GetPointById("BuyNow1"));
				}
				else if (this.directionChange == DirectionChange.DOWN)
				{
					this.ChangePoint(this.GetPointById("GetGems"));
				}
			}
			else if (this.currentPoint.id == "GetGems")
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
					// UP from GetGems goes to BuyNow when it is active, otherwise to BuyNow2, the
					// lower of the pair, so focus enters the pair from below. If neither is
					// active, focus stays on GetGems.
					if (this.GetPointById("BuyNow").IsActive())
					{
						this.ChangePoint(this.GetPointById("BuyNow"));
					}
					else if (this.GetPointById("BuyNow2").IsActive())
					{
						this.ChangePoint(this.GetPointById("BuyNow2"));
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
					// RIGHT from Back enters at the top: BuyNow if active, else BuyNow1 if active.
					// If neither is active, focus stays on Back.
					if (this.GetPointById("BuyNow").IsActive())
					{
						this.ChangePoint(this.GetPointById("BuyNow"));
					}
					else if (this.GetPointById("BuyNow1").IsActive())
					{
						this.ChangePoint(this.GetPointById("BuyNow1"));
					}
				}
				else if (this.directionChange == DirectionChange.UP)
				{
				}
				else if (this.directionChange == DirectionChange.DOWN)
				{
				}
			}
			// The direction is cleared for every non-NONE value.
			this.directionChange = DirectionChange.NONE;
		}
	}
}
