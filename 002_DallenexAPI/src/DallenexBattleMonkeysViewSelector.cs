/*
 * Navigation for an overlay view that never moves between its own points: LEFT pauses this
 * selector and highlights the overlay's menu.
 */
using UnityEngine;

public class DallenexBattleMonkeysViewSelector : MenuSelector
{
	protected override void Awake()
	{
		this.tweenDist = 0.08f;
		base.Awake();	
		this.activeLayer = 30;
	}

	/// <summary>
	/// Replaces the base delayed start without calling it, so the view opens with control already
	/// handed to the overlay menu.
	/// </summary>
	protected override void DoDelayedStart()
	{
		this.GoToMenu();
		this.hasDoneDelayedStart = true;
	}

	private void GoToMenu()
	{
		this.Pause(true);
		DallenexOverlay.instance.menu.Highlight();
	}

	protected override void UpdateDirection()
	{
		base.UpdateDirection();
		if (this.directionChange != DirectionChange.NONE)
		{
			switch (this.directionChange)
			{
				case DirectionChange.LEFT:
				    this.GoToMenu();
				    break;
				case DirectionChange.RIGHT:
				    break;
				case DirectionChange.UP:
				    break;
				case DirectionChange.DOWN:
					break;
			}
			this.directionChange = DirectionChange.NONE;
		}
	}
}
