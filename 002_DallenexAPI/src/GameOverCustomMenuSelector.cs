using UnityEngine;

/// <summary>
/// Two buttons side by side, MainMenu left of PlayAgain. Only LEFT and RIGHT between them move the
/// highlight; other presses are discarded.
/// </summary>
public class GameOverCustomMenuSelector : MenuSelector {
	// Called once every frame
	override protected void UpdateDirection() {
		// run the "MenuSelector's" default update direction function
		base.UpdateDirection();
		
		// if a direction has been set
		if( directionChange != DirectionChange.NONE ) {
			
			// check which point in the game over menu is current
			switch( currentPoint.id ) {
				case "MainMenu":
					// deal with direction requests (LEFT, RIGHT, UP, DOWN)
					switch( directionChange ) {
					    case DirectionChange.LEFT:
						   	
						    break;
					    case DirectionChange.RIGHT:
						    // PlayAgain is fetched by id with no active check.
						    ChangePoint(GetPointById("PlayAgain"));
						    break;
					    case DirectionChange.UP:
						    
						    break;
					    case DirectionChange.DOWN:
						    
						    break;
					}
						break;
					
				case "PlayAgain":
					// deal with direction requests (LEFT, RIGHT, UP, DOWN)
					switch( directionChange ) {
					    case DirectionChange.LEFT:
						   	ChangePoint(GetPointById("MainMenu"));
						    break;
					    case DirectionChange.RIGHT:
						    
						    break;
					    case DirectionChange.UP:
						    
						    break;
					    case DirectionChange.DOWN:
						    
						    break;
					}
						break;
					
			}
			
			// reset the directionChange once we're done with it
			this.directionChange = DirectionChange.NONE;
		}
	}
}
