/*
 * Moves focus on the small options screen. SoundOn and SoundOff form a row at the top, and
 * OnlineHelp, ReplayTraining and an optional RestorePurchases run down beneath them, with Back at
 * the left. LEFT from every point except SoundOff goes to Back, and RIGHT from Back always goes to
 * SoundOn. RestorePurchases is entered only when IsActive reports it shown.
 */
using UnityEngine;

public class OptionsSmallMenuSelector : MenuSelector
{
	protected override void UpdateDirection()
	{
		base.UpdateDirection();
		if (this.directionChange != DirectionChange.NONE)
		{
			if (this.currentPoint.id == "SoundOn")
			{
				if (this.directionChange == DirectionChange.LEFT)
				{
					this.ChangePoint(this.GetPointById("Back"));
				}
				else if (this.directionChange == DirectionChange.RIGHT)
				{
					// RIGHT from SoundOn reaches SoundOff, the only sideways step inside the
					// screen.
					this.ChangePoint(this.GetPointById("SoundOff"));
				}
				else if (this.directionChange == DirectionChange.UP)
				{
				}
				else if (this.directionChange == DirectionChange.DOWN)
				{
					this.ChangePoint(this.GetPointById("OnlineHelp"));
				}
			}
			else if (this.currentPoint.id == "SoundOff")
			{
				// SoundOff's LEFT goes to SoundOn rather than Back, so reaching Back from SoundOff
				// takes two LEFT presses.
				if (this.directionChange == DirectionChange.LEFT)
				{
					this.ChangePoint(this.GetPointById("SoundOn"));
				}
				else if (this.directionChange == DirectionChange.RIGHT)
				{
				}
				else if (this.directionChange == DirectionChange.UP)
				{
				}
				else if (this.directionChange == DirectionChange.DOWN)
				{
					this.ChangePoint(this.GetPointById("OnlineHelp"));
				}
			}
			else if (this.currentPoint.id == "OnlineHelp")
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
					// UP from OnlineHelp always goes to SoundOn, even if focus came down from
					// SoundOff.
					this.ChangePoint(this.GetPointById("SoundOn"));
				}
				else if (this.directionChange == DirectionChange.DOWN)
				{
					this.ChangePoint(this.GetPointById("ReplayTraining"));
				}
			}
			else if (this.currentPoint.id == "ReplayTraining")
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
					this.ChangePoint(this.GetPointById("OnlineHelp"));
				}
				else if (this.directionChange == DirectionChange.DOWN)
				{
					// With RestorePurchases hidden, ReplayTraining is the bottom point and DOWN
					// does nothing.
					if (this.GetPointById("RestorePurchases").IsActive())
					{
						this.ChangePoint(this.GetPointById("RestorePurchases"));
					}
				}
			}
			else if (this.currentPoint.id == "RestorePurchases")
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
					this.ChangePoint(this.GetPointById("ReplayTraining"));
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
					// RIGHT from Back always enters at SoundOn.
					this.ChangePoint(this.GetPointById("SoundOn"));
				}
				else if (this.directionChange == DirectionChange.UP)
				{
				}
				else if (this.directionChange == DirectionChange.DOWN)
				{
				}
			}
			// The direction is cleared after every non-NONE direction.
			this.directionChange = DirectionChange.NONE;
		}
	}
}
