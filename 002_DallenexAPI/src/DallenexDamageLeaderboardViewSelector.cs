/*
 * Navigation for a scrolling view with two points, Prev and Next: LEFT and RIGHT move between them
 * or hand control to the overlay menu, while UP and DOWN scroll scrollArea and never change the
 * point.
 */
using UnityEngine;

public class DallenexDamageLeaderboardViewSelector : MenuSelector {
	
	public ScrollArea scrollArea;

	protected override void Awake()
	{
		this.tweenDist = 0.08f;
		base.Awake();
		this.activeLayer = 30;
	}

	/// <summary>
	/// Pauses this selector and highlights the overlay menu, handing input over to it.
	/// </summary>
	private void GoToMenu() {
		Pause(true);
		DallenexOverlay.instance.menu.Highlight();
	}
	
	// Called once every frame
	override protected void UpdateDirection() {
		// run the "MenuSelector's" default update direction function
		base.UpdateDirection();
		
		// if a direction has been set
		if( directionChange != DirectionChange.NONE ) {
			
			switch( currentPoint.id ) {
				case "Next":
			        switch( directionChange ) {
			            case DirectionChange.LEFT:
						   	// When Prev is inactive, LEFT from Next skips it and goes straight to
						   	// the menu.
						   	if(GetPointById("Prev").IsActive()){
								ChangePoint("Prev");
							}
							else {
								GoToMenu();
							}
							break;
			            case DirectionChange.RIGHT:
							
							break;
			            case DirectionChange.UP:
							// UP passes the negated form of the values DOWN passes, so the two
							// presses scroll in opposite directions.
							scrollArea.ScrollBy(0f,-.5f,0f,-.01f);
						    
							break;
			            case DirectionChange.DOWN:
						    scrollArea.ScrollBy(0f,.5f,0f,.01f);
						   	
							break;
			        }
				    break;
				case "Prev":
			        switch( directionChange ) {
			            case DirectionChange.LEFT:
			                GoToMenu();
							break;
			            case DirectionChange.RIGHT:
							if(GetPointById("Next").IsActive()){
								ChangePoint("Next");
							}
							break;
			            case DirectionChange.UP:
							scrollArea.ScrollBy(0f,-.5f,0f,-.01f);
						    
							break;
			            case DirectionChange.DOWN:
						    scrollArea.ScrollBy(0f,.5f,0f,.01f);
						   	
							break;
			        }
				    break;
			}
			
			// reset the directionChange once we're done with it
			this.directionChange = DirectionChange.NONE;
		}
	}
}
