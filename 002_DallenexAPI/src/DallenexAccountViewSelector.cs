using UnityEngine;

public class DallenexAccountViewSelector : MenuSelector {
	
	/// <summary>
	/// tweenDist is set before base.Awake so the base sees it. activeLayer is set after, so the
	/// base's value is replaced.
	/// </summary>
	protected override void Awake()
	{
		this.tweenDist = 0.08f;
		base.Awake();	
		this.activeLayer = 30;
	}

	/// <summary>
	/// Pausing stops this selector reading presses before the overlay menu takes the highlight.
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
			
			switch( directionChange ) {
				    // LEFT is the only way out of this view.
				    case DirectionChange.LEFT:
					    GoToMenu();
					    break;
				    case DirectionChange.RIGHT:
					   
					    break;
				    case DirectionChange.UP:
					   
					    break;
				    case DirectionChange.DOWN:
					    
					    break;
				}
			
			// reset the directionChange once we're done with it
			this.directionChange = DirectionChange.NONE;
		}
	}
}
