using UnityEngine;

public class GameMenuSelector : MenuSelector {
	
	/// <summary>
	/// isOn starts false. Until Toggle turns it on, the pointers stay hidden and direction input is
	/// not read.
	/// </summary>
	private bool isOn;
	
	protected override void Awake()
	{
        base.Awake();
		// This is set after base.Awake, so it replaces whatever value the base assigned.
		this.activeLayer = 14;
	}
	
	// Nothing is highlighted, so Return selects nothing, until Toggle turns the bar on.
	protected override void DoDelayedStart() {
		hasDoneDelayedStart = true;
	}
	
	public void Toggle() {
		// While isEnabled is false, Toggle does nothing at all, and isOn keeps its value.
		if(isEnabled) {
			
			isOn = !isOn;
			
			if(isOn && points.Count > 0) {
				
				// On opening, the first active point in list order is highlighted. If none is
				// active, the current point is left unchanged but the pointers are still shown.
				for(int i=0;i<points.Count;i++) {
					if(points[i].IsActive()) {
						ChangePoint(points[i]);
						break;
					}
				}
				
			}
			
			leftPointer.SetActive(isOn);
			rightPointer.SetActive(isOn);
		}
	}
	
	// Called once every frame
	override protected void UpdateDirection() {
		// While off, base.UpdateDirection is skipped, so presses are not read.
		if(isOn) {
			// run the "MenuSelector's" default update direction function
			base.UpdateDirection();
			
			// if a direction has been set
			if( directionChange != DirectionChange.NONE ) {
				// if the current point is in the in game menu
				switch( currentPoint.id ) {
					case "Quit":
						// deal with direction requests (LEFT, RIGHT, UP, DOWN)
						switch( directionChange ) {
						    case DirectionChange.LEFT:
							    break;
						    case DirectionChange.RIGHT:
							    // Quit, Help and Zoom form a single row. RIGHT skips Help when it
							    // is hidden.
							    if(GetPointById("Help").IsActive()) {
									ChangePoint("Help");
								}
								else if(GetPointById("Zoom").IsActive()) {
									ChangePoint("Zoom");
								}
							    break;
						    case DirectionChange.UP:
							    break;
						    case DirectionChange.DOWN:
							    break;
						}
						break;
					case "Help":
						// deal with direction requests (LEFT, RIGHT, UP, DOWN)
						switch( directionChange ) {
						    case DirectionChange.LEFT:
							   	ChangePoint("Quit");
							    break;
						    case DirectionChange.RIGHT:
							    if(GetPointById("Zoom").IsActive()) {
									ChangePoint("Zoom");
								}
							    break;
						    case DirectionChange.UP:
							    break;
						    case DirectionChange.DOWN:
							    break;
						}
						break;
					case "Zoom":
						// deal with direction requests (LEFT, RIGHT, UP, DOWN)
						switch( directionChange ) {
						    case DirectionChange.LEFT:
							    // LEFT falls back to Quit without an active check, so Quit is
							    // treated as always shown.
							    if(GetPointById("Help").IsActive()) {
									ChangePoint("Help");
								}
								else {
									ChangePoint("Quit");
								}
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
}
