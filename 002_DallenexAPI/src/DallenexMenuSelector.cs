/*
 * Navigation for the overlay's side menu: UP and DOWN search the points list by index for the next
 * active one whose leftPos lies left of x 5, and RIGHT pauses this menu and resumes the selector
 * of the current view.
 */
using UnityEngine;

public class DallenexMenuSelector : MenuSelector
{
	/// <summary>
	/// Within this class, currentIndex is set to the first highlighted point and then changes only
	/// in the UP/DOWN search below.
	/// </summary>
	protected int currentIndex;

	protected override void Awake()
	{
		this.tweenDist = 0.08f;
		base.Awake();
		this.activeLayer = 30;
	}

	protected override void DoDelayedStart()
	{
		base.DoDelayedStart();
		// The searches below start from the point first highlighted.
		this.currentIndex = this.points.IndexOf(this.currentPoint);
	}

	/// <summary>
	/// Resumes the first MenuSelector found under the current view's parent, so input passes from
	/// this menu to that view.
	/// </summary>
	private void GoToContent()
	{
		base.Pause(true);
		DallenexOverlay.instance.currentView.GetParent().GetComponentInChildren<MenuSelector>().Resume();
	}

	protected override void UpdateDirection()
	{
		base.UpdateDirection();
		if (this.directionChange != MenuSelector.DirectionChange.NONE)
		{
			bool found = false;
			// Kept so a search that finds nothing can restore currentIndex; otherwise the loops
			// leave it at 0 or at the last index when they run out.
			int previousIndex = this.currentIndex;
			switch (this.directionChange)
			{
				case MenuSelector.DirectionChange.LEFT:
				{
				break;
				}
				case MenuSelector.DirectionChange.RIGHT:
				{
				this.GoToContent();
				break;
				}
				case MenuSelector.DirectionChange.UP:
				{
					while (this.currentIndex > 0)
					{
						this.currentIndex--;
						if (this.points[this.currentIndex].IsActive())
						{
							// Only points whose leftPos local x is under 5 count. Example: from
							// index 3, with point 2 inactive and point 1 active at x 2, UP lands
							// on 1; if none qualifies, currentIndex returns to 3.
							if (this.points[this.currentIndex].leftPos.transform.localPosition.x < 5f)
							{
								base.ChangePoint(this.points[this.currentIndex]);
								found = true;
								break;
							}
						}
					}
					if (!found)
					{
						this.currentIndex = previousIndex;
					}
					break;
				}
				case MenuSelector.DirectionChange.DOWN:
				{
					while (this.currentIndex < this.points.Count - 1)
					{
						this.currentIndex++;
						if (this.points[this.currentIndex].IsActive())
						{
							if (this.points[this.currentIndex].leftPos.transform.localPosition.x < 5f)
							{
							base.ChangePoint(this.points[this.currentIndex]);
							found = true;
							break;
							}
						}
					}
					if (!found)
					{
						this.currentIndex = previousIndex;
					}
					break;
				}
			}
			this.directionChange = MenuSelector.DirectionChange.NONE;
		}
	}
}
