using UnityEngine;

/// <summary>
/// A two-point help menu with OpenHelp above Back. Only vertical presses move the highlight;
/// horizontal ones are read and then discarded.
/// </summary>
public class GameHelpMenuSelector : MenuSelector {

	// Called once every frame
	override protected void UpdateDirection() {
		// run the "MenuSelector's" default update direction function
		base.UpdateDirection();
		
		// if a direction has been set
		if( directionChange != DirectionChange.NONE ) {
			// check which point in the help menu is current
			switch( currentPoint.id ) {
				case "OpenHelp":
					// deal with direction requests (LEFT, RIGHT, UP, DOWN)
					switch( directionChange ) {
					    case DirectionChange.LEFT:
						    break;
					    case DirectionChange.RIGHT:
						    break;
					    case DirectionChange.UP:
						    break;
					    case DirectionChange.DOWN:
						    // DOWN from OpenHelp and UP from Back form the only path between the
						    // two points.
						    ChangePoint(GetPointById("Back"));
						    break;
					}
					break;
				case "Back":
					// deal with direction requests (LEFT, RIGHT, UP, DOWN)
					switch( directionChange ) {
					    case DirectionChange.LEFT:
							// do nothing
						    break;
					    case DirectionChange.RIGHT:
						    // do nothing
						    break;
					    case DirectionChange.UP:
						    ChangePoint(GetPointById("OpenHelp"));
						    break;
					    case DirectionChange.DOWN:
						    // do nothing
						    break;
					}
					break;
			}
			
			// reset the directionChange once we're done with it
			this.directionChange = DirectionChange.NONE;
		}
	}
}
