/*
 * Navigation for a view where CreateGameButton sits above a row of SearchField and SearchButton,
 * with a Results list owned by mainView below them. Inside Results, UP and DOWN go to
 * mainView.NavigateItems, and the pointer leaves only when that call reports no move. No direction
 * here hands control to the overlay menu.
 */
using UnityEngine;

public class DallenexFriendBattleViewSelector : MenuSelector
{
	/// <summary>
	/// The view whose currentTabs count gates entry into Results and whose NavigateItems moves
	/// within it.
	/// </summary>
	public DallenexOverlayFriendBattleView mainView;

	protected override void Awake()
	{
		this.tweenDist = 0.08f;
		base.Awake();
		this.activeLayer = 30;
	}

	// Called once every frame
	protected override void UpdateDirection()
	{
		// run the "MenuSelector's" default update direction function
		base.UpdateDirection ();

		// if a direction has been set
		if (this.directionChange != DirectionChange.NONE)
		{
			switch (this.currentPoint.id)
			{
				case "CreateGameButton":
				{
					switch (this.directionChange)
					{
						case DirectionChange.LEFT:
						{
							break;
						}
						case DirectionChange.RIGHT:
						{
							break;
						}
						case DirectionChange.UP:
						{
							break;
						}
						case DirectionChange.DOWN:
						{
							this.ChangePoint("SearchField");
							break;
						}
					}
				}
				break;
				case "SearchField":
				{
					switch (this.directionChange)
					{
						case DirectionChange.LEFT:
						{
							break;
						}
						case DirectionChange.RIGHT:
						{
							this.ChangePoint("SearchButton");
							break;
						}
						case DirectionChange.UP:
						{
							this.ChangePoint("CreateGameButton");
							break;
						}
						case DirectionChange.DOWN:
						{
							// With no tabs, DOWN is ignored, so the pointer never lands on an
							// empty Results.
							if (this.mainView.currentTabs.Count > 0)
							{
                                this.ChangePoint("Results");
                                // The pointer moves first, then mainView highlights its own entry;
                                // Highlight takes the top-level DirectionChange enum, not the
                                // selector's nested one.
                                this.mainView.Highlight(global::DirectionChange.DOWN);
							}
							break;
						}
					}
				}
				break;
				case "SearchButton":
				{
					switch (this.directionChange)
					{
						case DirectionChange.LEFT:
						{
							this.ChangePoint("SearchField");
							break;
						}
						case DirectionChange.RIGHT:
						{
							break;
						}
						case DirectionChange.UP:
						{
							this.ChangePoint("CreateGameButton");
							break;
						}
						case DirectionChange.DOWN:
						{
							if (this.mainView.currentTabs.Count > 0)
							{
								this.ChangePoint("Results");
								this.mainView.Highlight(global::DirectionChange.DOWN);
							}
							break;
						}
					}
				}
				break;
				case "Results":
				{
					switch (this.directionChange)
					{
						case DirectionChange.UP:
						{
								// A true result means the list moved and the pointer stays; only
								// false sends it back to SearchField.
								if (this.mainView.NavigateItems(-1))
								{
								}
								else
								{
									this.ChangePoint ("SearchField");
								}
							break;
						}
						case DirectionChange.DOWN:
						{
							// DOWN never leaves Results, whatever NavigateItems returns, and LEFT
							// and RIGHT are not handled here.
							if (this.mainView.NavigateItems(1))
							{
							}
							break;
						}
					}
				}
				break;
			}

			// reset the directionChange once we're done with it
			this.directionChange = DirectionChange.NONE;
		}
	}
}
