/*
 * Navigation for a login form laid out as one column: Close, UsernameField, PasswordField,
 * LoginButton, ForgottenPasswordButton and RegisterButton. UP and DOWN move one place along that
 * order without wrapping, LEFT from any of them pauses this selector and hands control to the
 * overlay menu, and RIGHT is ignored everywhere.
 */
using UnityEngine;

public class DallenexLoginViewSelector : MenuSelector {
	
	/// <summary>
	/// tweenDist is set before base.Awake and activeLayer after it, so any activeLayer value
	/// base.Awake assigns is replaced by 30.
	/// </summary>
	protected override void Awake()
	{
		this.tweenDist = 0.08f;
		base.Awake();
		this.activeLayer = 30;
	}

	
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
			
			// Ids not listed below ignore every direction.
			switch( currentPoint.id ) {
				// Close is the top of the column and handles only LEFT and DOWN; UP and RIGHT fall
				// through the inner switch unhandled.
				case "Close":
			        switch( directionChange ) {
			            case DirectionChange.LEFT:
							GoToMenu();
							break;
			            case DirectionChange.DOWN:
							ChangePoint("UsernameField");
							break;
			        }
				    break;
				case "UsernameField":
			        switch( directionChange ) {
			            case DirectionChange.LEFT:
							GoToMenu();
							break;
			            case DirectionChange.RIGHT:
							
							break;
			            case DirectionChange.UP:
							ChangePoint("Close");
							break;
			            case DirectionChange.DOWN:
						    ChangePoint("PasswordField");
							break;
			        }
				    break;
				case "PasswordField":
			        switch( directionChange ) {
			            case DirectionChange.LEFT:
							GoToMenu();
							break;
			            case DirectionChange.RIGHT:
							
							break;
			            case DirectionChange.UP:
						    ChangePoint("UsernameField");
							break;
			            case DirectionChange.DOWN:
							// Each DOWN step names its target by id, so reordering the column
							// means editing both the DOWN case here and the UP case of the point
							// below.
							ChangePoint("LoginButton");
							break;
			        }
				    break;
				case "LoginButton":
			        switch( directionChange ) {
			            case DirectionChange.LEFT:
							GoToMenu();
							break;
			            case DirectionChange.RIGHT:
							
							break;
			            case DirectionChange.UP:
							ChangePoint("PasswordField");
							break;
			            case DirectionChange.DOWN:
						    ChangePoint("ForgottenPasswordButton");
							break;
			        }
				    break;
					
				case "ForgottenPasswordButton":
			        switch( directionChange ) {
			            case DirectionChange.LEFT:
							GoToMenu();
							break;
			            case DirectionChange.RIGHT:
							
							break;
			            case DirectionChange.UP:
							ChangePoint("LoginButton");
							break;
			            case DirectionChange.DOWN:
						    ChangePoint("RegisterButton");
							break;
			        }
				    break;
					
				case "RegisterButton":
			        switch( directionChange ) {
			            case DirectionChange.LEFT:
							GoToMenu();
							break;
			            case DirectionChange.RIGHT:
							
							break;
			            case DirectionChange.UP:
						    ChangePoint("ForgottenPasswordButton");
							break;
			            // RegisterButton is the bottom of the column, so DOWN is ignored here.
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
