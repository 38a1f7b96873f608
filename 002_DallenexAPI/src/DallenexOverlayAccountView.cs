/*
 * Account panel. When opened it sends logged-out users to the welcome view. Otherwise it shows the
 * username and shows the guest content and register button only for guest accounts. Logging out
 * and changing the username can come either from button presses or from menu selector items, and
 * both paths call DoLogout and DoChangeUsername.
 */
using UnityEngine;

public class DallenexOverlayAccountView : BaseDallenexView {
	public InputElement logoutButton;
	public GameObject guestOrFacebookContent;
	
	public tk2dTextMesh usernameText;
	public InputElement registerButton;
	public MenuSelector menuSelector;
	
	public override void Opened () {
		base.Opened ();
		
		if(!client.isLoggedIn) {
			overlay.ShowView<DallenexOverlayWelcomeView>();
		} else {
			usernameText.text = client.userManager.localUser.username;
			usernameText.Commit();
			guestOrFacebookContent.SetActive(client.userManager.localUser.isGuest());
			registerButton.gameObject.SetActive(client.userManager.localUser.isGuest());
		}
	}
	
	void OnEnable() {
		logoutButton.inputAction += HandleInputActon;
		registerButton.inputAction += HandleInputActon;
		
		menuSelector.onSelectMenuItem += OnSelectMenuItem;
	}
	
	void OnDisable() {
		logoutButton.inputAction -= HandleInputActon;
		registerButton.inputAction -= HandleInputActon;
		
		menuSelector.onSelectMenuItem -= OnSelectMenuItem;
	}
	
	/// <summary>
	/// Item ids must match the selector's items; any other id is ignored.
	/// </summary>
	void OnSelectMenuItem (string itemId)		
	{
		switch(itemId) {
		case "Back":
			DallenexOverlay.Close();
			break;
		case "LogoutButton":
			DoLogout();
			break;
		case "ChangeYourUsernameButton":
			DoChangeUsername();
			break;
		}
	}
	
	/// <summary>
	/// Logs out first, so the welcome view is shown to a logged-out client.
	/// </summary>
	void DoLogout () {
		client.Logout();
		overlay.ShowView<DallenexOverlayWelcomeView>();
	}
	
	void DoChangeUsername () {
		overlay.ShowView<DallenexOverlayRegisterView>();
	}
	
	/// <summary>
	/// Reacts to presses only, telling the two buttons apart by the element that sent the action.
	/// </summary>
	void HandleInputActon(InputElement element, InputElement.InputAction action, IInput input) {
		if(action == InputElement.InputAction.DOWN && element == logoutButton) {
			DoLogout();
		} else if(action == InputElement.InputAction.DOWN && element == registerButton) {
			DoChangeUsername();
		}
	}
}
