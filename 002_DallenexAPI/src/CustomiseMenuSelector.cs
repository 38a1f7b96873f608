using UnityEngine;

/*
 * This script detects navigation over the "CustomiseMenu" and updates it's
 * internal MenuPoint object accordingly. It then updates the pointer to correlate
 * the change. 
 * 
 * The key aspect of this script is the UpdateDirection function. This is called every frame
 * to detect if there's been a request for the Menu Pointer to move to a new element in a
 * certain direction.
 * 
 * When a change is requested in any of the four directions it get's passed to the appropriate
 * function to determine first if the current point is on the "customiseMenu" and then, if so, 
 * which point on that menu the pointer should now be attached to. This current point then get's
 * passed onto the main "ChangePoint" function which then updates the active MenuPoint and 
 * displays the pointer in the correct position.
 * Another key thing this script handles is the filtering of non-choosable elements.
 * 
 * */
public class CustomiseMenuSelector : MenuSelector {
	// Reference to the master "CustomiseMenu" whose item list this script navigates
	public CustomiseMenu customiseMenu;
	
	// Called once every frame
	override protected void UpdateDirection() {
		// run the "MenuSelector's" default update direction function
		base.UpdateDirection();
		
		// if a direction has been set
		if( directionChange != DirectionChange.NONE ) {
			string fromId = currentPoint.id;
			
			// check which point is current
			switch( currentPoint.id ) {
				
				// Clothing and Dances share one set of moves. Elsewhere Clothing is tried first
				// and Dances is the fallback, so whichever tab is active is the one reached.
				case "Clothing":
				case "Dances":
					// deal with direction requests (LEFT, RIGHT, UP, DOWN)
					switch( directionChange ) {
					    case DirectionChange.LEFT:
						    // LEFT from the tab lands on the first active right-hand slot,
						    // searched top to bottom (Head, Torso, Legs, Feet, Extra). If none is
						    // active the highlight stays where it is.
						    if( GetPointById("HeadRight").IsActive() ) {
								ChangePoint("HeadRight");
							}
						    else if( GetPointById("TorsoRight").IsActive() ) {
								ChangePoint("TorsoRight");
							}
							else if( GetPointById("LegsRight").IsActive() ) {
								ChangePoint("LegsRight");
							}
							else if( GetPointById("FeetRight").IsActive() ) {
								ChangePoint("FeetRight");
							}
							else if( GetPointById("ExtraRight").IsActive() ) {
								ChangePoint("ExtraRight");
							}
						    break;
					    case DirectionChange.RIGHT:
						    break;
					    case DirectionChange.UP:
						    break;
					    case DirectionChange.DOWN:
						    // DOWN prefers DownloadNow while it is shown and otherwise drops
						    // straight onto the item list.
						    if( GetPointById("DownloadNow").IsActive() ) {
								ChangePoint(GetPointById("DownloadNow"));
							}
							else {
								ChangePoint(GetPointById("ItemList"));
							}
						    break;
					}
					break;
				case "DownloadNow":
					// deal with direction requests (LEFT, RIGHT, UP, DOWN)
					switch( directionChange ) {
					    case DirectionChange.LEFT:
						    ChangePoint(GetPointById("Back"));
						    break;
					    case DirectionChange.RIGHT:
						    break;
					    case DirectionChange.UP:
							if( GetPointById("Clothing").IsActive() ) {
								ChangePoint("Clothing");
							}
							else if( GetPointById("Dances").IsActive() ) {
								ChangePoint("Dances");
							}
						    break;
					    case DirectionChange.DOWN:
							// DOWN always goes to GetGems with no active check, so GetGems is
							// treated as always shown.
							ChangePoint("GetGems");
						    break;
					}
					break;
				case "GetGems":
					// deal with direction requests (LEFT, RIGHT, UP, DOWN)
					switch( directionChange ) {
					    case DirectionChange.LEFT:
						    // LEFT from GetGems searches the right-hand slots bottom-up,
						    // starting at ExtraRight. This lands on the active slot nearest the
						    // bottom.
						    if( GetPointById("ExtraRight").IsActive() ) {
								ChangePoint("ExtraRight");
							}
							else if( GetPointById("FeetRight").IsActive() ) {
								ChangePoint("FeetRight");
							}
							else if( GetPointById("LegsRight").IsActive() ) {
								ChangePoint("LegsRight");
							}
							else if( GetPointById("TorsoRight").IsActive() ) {
								ChangePoint("TorsoRight");
							}
						    else if( GetPointById("HeadRight").IsActive() ) {
								ChangePoint("HeadRight");
							}
						    break;
					    case DirectionChange.RIGHT:
						    break;
					    case DirectionChange.UP:
							// This mirrors DOWN from the tab: DownloadNow when shown, otherwise
							// the item list.
							if( GetPointById("DownloadNow").IsActive() ) {
								ChangePoint("DownloadNow");
							}
							else {
								ChangePoint("ItemList");
							}
						    break;
					    case DirectionChange.DOWN:
						    break;
					}
					break;
                case "ItemList":
                    // deal with direction requests (LEFT, RIGHT, UP, DOWN)
					switch( directionChange ) {
					    case DirectionChange.LEFT:
							// LEFT from the list tries LegsRight first, then Torso, Feet, Head and
							// Extra. Any active right-hand slot is reached, not only one on the
							// same row.
							if( GetPointById("LegsRight").IsActive() ) {
								ChangePoint("LegsRight");
							}
							else if( GetPointById("TorsoRight").IsActive() ) {
								ChangePoint("TorsoRight");
							}
							else if( GetPointById("FeetRight").IsActive() ) {
								ChangePoint("FeetRight");
							}
						    else if( GetPointById("HeadRight").IsActive() ) {
								ChangePoint("HeadRight");
							}
						    else if( GetPointById("ExtraRight").IsActive() ) {
								ChangePoint("ExtraRight");
							}
						    break;
					    case DirectionChange.RIGHT:
						    break;
					    case DirectionChange.UP:
							// NavigateItems returning true means the list itself consumed the
							// press, so the empty branch is intended. Only when it returns false
							// does the highlight leave the list for the tab.
							if( customiseMenu.NavigateItems(-1) ) {
								
							}
							else if( GetPointById("Clothing").IsActive() ) {
								ChangePoint("Clothing");
							}
							else if( GetPointById("Dances").IsActive() ) {
								ChangePoint("Dances");
							}
						    break;
					    case DirectionChange.DOWN:
							// As with UP, the highlight moves to GetGems only when the list cannot
							// move further down.
							if( customiseMenu.NavigateItems(1) ) {
								
							}
							else {
						    	ChangePoint("GetGems");
							}
						    break;
					}
					break;
					
					// head left
					case "HeadLeft":
                    // deal with direction requests (LEFT, RIGHT, UP, DOWN)
					switch( directionChange ) {
					    // The left-hand column is the screen edge, so LEFT does nothing. RIGHT
					    // goes to the same row's right slot without an active check, so each pair
					    // is expected to be shown together.
					    case DirectionChange.LEFT:
						    break;
					    case DirectionChange.RIGHT:
						    ChangePoint("HeadRight");
						    break;
					    case DirectionChange.UP:
						    // UP from the top slot leaves the column for Back.
						    ChangePoint("Back");
						    break;
					    case DirectionChange.DOWN:
							// DOWN takes the next active slot below. It has no fallback, so on the
							// lowest active slot the press is ignored.
							if( GetPointById("TorsoLeft").IsActive() ) {
								ChangePoint("TorsoLeft");
							}
						    else if( GetPointById("LegsLeft").IsActive() ) {
								ChangePoint("LegsLeft");
							}
						    else if( GetPointById("FeetLeft").IsActive() ) {
								ChangePoint("FeetLeft");
							}
						    else if( GetPointById("ExtraLeft").IsActive() ) {
								ChangePoint("ExtraLeft");
							}
						    break;
					}
						break;
					// head right
					case "HeadRight":
                    // deal with direction requests (LEFT, RIGHT, UP, DOWN)
					switch( directionChange ) {
					    case DirectionChange.LEFT:
						   	ChangePoint("HeadLeft");
						    break;
					    case DirectionChange.RIGHT:
						    // RIGHT from any right-hand slot jumps to the item list, whichever row
						    // it is on.
						    ChangePoint("ItemList");
						    break;
					    case DirectionChange.UP:
						    ChangePoint("Back");
						    break;
					    case DirectionChange.DOWN:
							if( GetPointById("TorsoRight").IsActive() ) {
								ChangePoint("TorsoRight");
							}
						    else if( GetPointById("LegsRight").IsActive() ) {
								ChangePoint("LegsRight");
							}
						    else if( GetPointById("FeetRight").IsActive() ) {
								ChangePoint("FeetRight");
							}
						    else if( GetPointById("ExtraRight").IsActive() ) {
								ChangePoint("ExtraRight");
							}
						    break;
					}
						break;
					
					// torso left
					case "TorsoLeft":
                    // deal with direction requests (LEFT, RIGHT, UP, DOWN)
					switch( directionChange ) {
					    case DirectionChange.LEFT:
						    break;
					    case DirectionChange.RIGHT:
						    ChangePoint("TorsoRight");
						    break;
					    case DirectionChange.UP:
							// UP walks upward past hidden slots and falls back to Back. From a
							// left-hand slot UP therefore always moves.
							if( GetPointById("HeadLeft").IsActive() ) {
								ChangePoint("HeadLeft");
							}
						    else {
						    	ChangePoint("Back");
							}
						    break;
					    case DirectionChange.DOWN:
							// Unlike UP, DOWN has no fallback. From the lowest active slot the
							// press is ignored.
							if( GetPointById("LegsLeft").IsActive() ) {
								ChangePoint("LegsLeft");
							}
						    else if( GetPointById("FeetLeft").IsActive() ) {
								ChangePoint("FeetLeft");
							}
						    else if( GetPointById("ExtraLeft").IsActive() ) {
								ChangePoint("ExtraLeft");
							}
						    break;
					}
						break;
					
					// torso right
					case "TorsoRight":
                    // deal with direction requests (LEFT, RIGHT, UP, DOWN)
					switch( directionChange ) {
					    case DirectionChange.LEFT:
						   	ChangePoint("TorsoLeft");
						    break;
					    case DirectionChange.RIGHT:
						    ChangePoint("ItemList");
						    break;
					    case DirectionChange.UP:
							// On the right-hand side UP also falls back to Back, even though Back
							// sits at the head of the left-hand column.
							if( GetPointById("HeadRight").IsActive() ) {
								ChangePoint("HeadRight");
							}
						    else {
						    	ChangePoint("Back");
							}
						    break;
					    case DirectionChange.DOWN:
							if( GetPointById("LegsRight").IsActive() ) {
								ChangePoint("LegsRight");
							}
						    else if( GetPointById("FeetRight").IsActive() ) {
								ChangePoint("FeetRight");
							}
						    else if( GetPointById("ExtraRight").IsActive() ) {
								ChangePoint("ExtraRight");
							}
						    break;
					}
						break;
					
					// legs left
					case "LegsLeft":
                    // deal with direction requests (LEFT, RIGHT, UP, DOWN)
					switch( directionChange ) {
					    case DirectionChange.LEFT:
						    break;
					    case DirectionChange.RIGHT:
						    ChangePoint("LegsRight");
						    break;
					    case DirectionChange.UP:
							if( GetPointById("TorsoLeft").IsActive() ) {
								ChangePoint("TorsoLeft");
							}
							else if( GetPointById("HeadLeft").IsActive() ) {
								ChangePoint("HeadLeft");
							}
						    else {
						    	ChangePoint("Back");
							}
						    break;
					    case DirectionChange.DOWN:
							if( GetPointById("FeetLeft").IsActive() ) {
								ChangePoint("FeetLeft");
							}
						    else if( GetPointById("ExtraLeft").IsActive() ) {
								ChangePoint("ExtraLeft");
							}
						    break;
					}
						break;
					
					// legs right
					case "LegsRight":
                    // deal with direction requests (LEFT, RIGHT, UP, DOWN)
					switch( directionChange ) {
					    case DirectionChange.LEFT:
						   	ChangePoint("LegsLeft");
						    break;
					    case DirectionChange.RIGHT:
						    ChangePoint("ItemList");
						    break;
					    case DirectionChange.UP:
							if( GetPointById("TorsoRight").IsActive() ) {
								ChangePoint("TorsoRight");
							}
							else if( GetPointById("HeadRight").IsActive() ) {
								ChangePoint("HeadRight");
							}
						    else {
						    	ChangePoint("Back");
							}
						    break;
					    case DirectionChange.DOWN:
							// Hidden slots are skipped, so Legs can jump straight to Extra when
							// Feet is not shown.
							if( GetPointById("FeetRight").IsActive() ) {
								ChangePoint("FeetRight");
							}
						    else if( GetPointById("ExtraRight").IsActive() ) {
								ChangePoint("ExtraRight");
							}
						    break;
					}
						break;
					
					// feet left
					case "FeetLeft":
                    // deal with direction requests (LEFT, RIGHT, UP, DOWN)
					switch( directionChange ) {
					    case DirectionChange.LEFT:
						    break;
					    case DirectionChange.RIGHT:
						    ChangePoint("FeetRight");
						    break;
					    case DirectionChange.UP:
							if( GetPointById("LegsLeft").IsActive() ) {
								ChangePoint("LegsLeft");
							}
						    else if( GetPointById("TorsoLeft").IsActive() ) {
								ChangePoint("TorsoLeft");
							}
							else if( GetPointById("HeadLeft").IsActive() ) {
								ChangePoint("HeadLeft");
							}
						    else {
						    	ChangePoint("Back");
							}
						    break;
					    case DirectionChange.DOWN:
							if( GetPointById("ExtraLeft").IsActive() ) {
								ChangePoint("ExtraLeft");
							}
						    break;
					}
						break;
					
					// feet right
					case "FeetRight":
                    // deal with direction requests (LEFT, RIGHT, UP, DOWN)
					switch( directionChange ) {
					    case DirectionChange.LEFT:
						   	ChangePoint("FeetLeft");
						    break;
					    case DirectionChange.RIGHT:
						    ChangePoint("ItemList");
						    break;
					    case DirectionChange.UP:
							if( GetPointById("LegsRight").IsActive() ) {
								ChangePoint("LegsRight");
							}
							else if( GetPointById("TorsoRight").IsActive() ) {
								ChangePoint("TorsoRight");
							}
							else if( GetPointById("HeadRight").IsActive() ) {
								ChangePoint("HeadRight");
							}
						    else {
						    	ChangePoint("Back");
							}
						    break;
					    case DirectionChange.DOWN:
							if( GetPointById("ExtraRight").IsActive() ) {
								ChangePoint("ExtraRight");
							}
						    break;
					}
						break;
					
					// extra left
					case "ExtraLeft":
                    // deal with direction requests (LEFT, RIGHT, UP, DOWN)
					switch( directionChange ) {
					    // ExtraLeft is a corner: LEFT and DOWN do nothing here.
					    case DirectionChange.LEFT:
						    break;
					    case DirectionChange.RIGHT:
						    ChangePoint("ExtraRight");
						    break;
					    case DirectionChange.UP:
							if( GetPointById("FeetLeft").IsActive() ) {
								ChangePoint("FeetLeft");
							}
						    else if( GetPointById("LegsLeft").IsActive() ) {
								ChangePoint("LegsLeft");
							}
						    else if( GetPointById("TorsoLeft").IsActive() ) {
								ChangePoint("TorsoLeft");
							}
						    else if( GetPointById("HeadLeft").IsActive() ) {
								ChangePoint("HeadLeft");
							}
						    else {
						    	ChangePoint("Back");
							}
						    break;
					    case DirectionChange.DOWN:
						    break;
					}
						break;
					
					// extra right
					case "ExtraRight":
                    // deal with direction requests (LEFT, RIGHT, UP, DOWN)
					switch( directionChange ) {
					    // ExtraRight is the bottom of the right-hand column, so DOWN is ignored.
					    case DirectionChange.LEFT:
						   	ChangePoint("ExtraLeft");
						    break;
					    case DirectionChange.RIGHT:
						    ChangePoint("ItemList");
						    break;
					    case DirectionChange.UP:
							if( GetPointById("FeetRight").IsActive() ) {
								ChangePoint("FeetRight");
							}
							else if( GetPointById("LegsRight").IsActive() ) {
								ChangePoint("LegsRight");
							}
							else if( GetPointById("TorsoRight").IsActive() ) {
								ChangePoint("TorsoRight");
							}
							else if( GetPointById("HeadRight").IsActive() ) {
								ChangePoint("HeadRight");
							}
						    else {
						    	ChangePoint("Back");
							}
						    break;
					    case DirectionChange.DOWN:
						    break;
					}
						break;
					
				// Back connects the column to the tabs. RIGHT goes to the active tab, and DOWN goes
				// to the topmost active left-hand slot. If nothing qualifies, the press is
				// ignored.
				case "Back":
                    // deal with direction requests (LEFT, RIGHT, UP, DOWN)
					switch( directionChange ) {
					    case DirectionChange.LEFT:
						    break;
					    case DirectionChange.RIGHT:
							if( GetPointById("Clothing").IsActive() ) {
								ChangePoint("Clothing");
							}
							else if( GetPointById("Dances").IsActive() ) {
								ChangePoint("Dances");
							}
						    break;
					    case DirectionChange.DOWN:
							if( GetPointById("HeadLeft").IsActive() ) {
								ChangePoint("HeadLeft");
							}
							else if( GetPointById("TorsoLeft").IsActive() ) {
								ChangePoint("TorsoLeft");
							}
							else if( GetPointById("LegsLeft").IsActive() ) {
								ChangePoint("LegsLeft");
							}
							else if( GetPointById("FeetLeft").IsActive() ) {
								ChangePoint("FeetLeft");
							}
							else if( GetPointById("ExtraLeft").IsActive() ) {
								ChangePoint("ExtraLeft");
							}
						    break;
					    case DirectionChange.UP:
						    break;
					}
					break;
			}
			
			// entering the item list highlights its first active row (its last, coming up)
			if( fromId != "ItemList" && currentPoint.id == "ItemList" ) {
				customiseMenu.Highlight((global::DirectionChange)directionChange);
			}
			
			// reset the directionChange once we're done with it
			this.directionChange = DirectionChange.NONE;
		}
	}
}
