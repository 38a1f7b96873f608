using UnityEngine;

/// <summary>
/// MainMenu and PlayAgain form a row, and DallenexInfo is a third point above it. DOWN from
/// DallenexInfo lands on PlayAgain.
/// </summary>
public class GameOverMenuSelector : MenuSelector {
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
					
				// No move in this selector leads back to DallenexInfo. It can only be current if it
				// was highlighted by other means.
				case "DallenexInfo":
					// deal with direction requests (LEFT, RIGHT, UP, DOWN)
					switch( directionChange ) {
					    case DirectionChange.LEFT:
						   	
						    break;
					    case DirectionChange.RIGHT:
						    
						    break;
					    case DirectionChange.UP:
						    
						    break;
					    case DirectionChange.DOWN:
						    ChangePoint(GetPointById("PlayAgain"));
						    break;
					}
						break;
			}
			
			// reset the directionChange once we're done with it
			this.directionChange = DirectionChange.NONE;
		}
	}
}
