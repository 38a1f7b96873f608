/*
 * Navigation for a form laid out as one column, EmailField over SubmitButton over
 * BackToLoginButton: UP and DOWN step one place without wrapping at either end, LEFT from any of
 * the three hands control to the overlay menu, and RIGHT is ignored.
 */
using UnityEngine;

public class DallenexForgottenPasswordViewSelector : MenuSelector {
	
	protected override void Awake()
	{
		this.tweenDist = 0.08f;
		base.Awake();
		this.activeLayer = 30;
	}

	
	/// <summary>
	/// Pauses this selector and highlights the overlay menu; every LEFT press in this view ends
	/// here.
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
			
			// A point whose id is not one of the three cases ignores every direction, yet the
			// request is still cleared below.
			switch( currentPoint.id ) {
				case "EmailField":
			        switch( directionChange ) {
			            case DirectionChange.LEFT:
							GoToMenu();
							break;
			            case DirectionChange.RIGHT:
							
							break;
			            case DirectionChange.UP:
							
							break;
			            case DirectionChange.DOWN:
							ChangePoint("SubmitButton");
							break;
			        }
				    break;
				case "SubmitButton":
			        switch( directionChange ) {
			            case DirectionChange.LEFT:
							GoToMenu();
							break;
			            case DirectionChange.RIGHT:
							
							break;
			            case DirectionChange.UP:
							ChangePoint("EmailField");
							break;
			            case DirectionChange.DOWN:
						    ChangePoint("BackToLoginButton");
							break;
			        }
				    break;
				case "BackToLoginButton":
			        switch( directionChange ) {
			            case DirectionChange.LEFT:
							GoToMenu();
							break;
			            case DirectionChange.RIGHT:
							
							break;
			            case DirectionChange.UP:
						    ChangePoint("SubmitButton");
							break;
			            // DOWN from BackToLoginButton and UP from EmailField have no target, so
			            // the column stops at its ends.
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
