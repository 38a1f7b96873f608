/*
 * Login form. The submit button or the "LoginButton" menu item runs HandleLogin. It checks both
 * fields and, if both pass, shows a loader and calls the client's login. Register and
 * forgotten-password choices switch to their views, and "Back" closes the overlay. LateUpdate
 * fades each field's tick toward white or gray, and OnEnable and OnDisable attach and detach every
 * handler.
 */
using UnityEngine;

using DallenexAPI;
using P31RestKit;

public class DallenexOverlayLoginView : BaseDallenexView {

	public DallenexUITextField username;
	public DallenexUITextField password;

	public InputElement submitButton;
	public InputElement registerButton;
	public InputElement forgottenPasswordButton;

	public GeekSprite usernameTick;
	public GeekSprite passwordTick;

	public MenuSelector menuSelector;

	void OnEnable() {
		submitButton.inputAction += HandleSubmitButtonInputAction;
		registerButton.inputAction += HandleRegisterButtonInputAction;
		forgottenPasswordButton.inputAction += HandleForgottenPasswordButtonInputAction;

		menuSelector.onSelectMenuItem += OnSelectMenuItem;
	}

	void HandleForgottenPasswordButtonInputAction(InputElement element, InputElement.InputAction action, IInput input) {
		if(action == InputElement.InputAction.SELECT) {
			HandleForgotten();
		}
	}

	void HandleRegisterButtonInputAction(InputElement element, InputElement.InputAction action, IInput input) {
		if(action == InputElement.InputAction.SELECT) {
			HandleRegister();
		}
	}

	/// <summary>
	/// Only writes a debug log line.
	/// </summary>
	public void Highlight() {
		Debug.Log("DallenexOverlayLoginView.Highlight()");
	}

	void OnSelectMenuItem(string itemId) {
		switch(itemId) {
			case "Back": DallenexOverlay.Close(); break;
			case "UsernameField": username.StartInput(); break;
			case "PasswordField": password.StartInput(); break;
			case "LoginButton": HandleLogin(); break;
			case "RegisterButton": HandleRegister(); break;
			case "ForgottenPasswordButton": HandleForgotten(); break;
		}
	}

	void HandleLogin() {

		// Both fields must pass validation before any request is made.
		if(username.Validate() && password.Validate()) {
			overlay.ShowLoader("Logging in..");
			client.Login(username.GetText(), password.GetText(), delegate(LoginRequest request, LoginRequestResult result, RequestState state) {
				// The loader is hidden before the isAlive check, so it goes away even if the view
				// has closed.
				overlay.HideLoader();

				if (!isAlive) return;
				// Only failure is handled here: the server's error text is shown as an alert, and
				// success takes no action in this callback.
				if (state.result == RequestState.Result.FAIL) {
					DallenexOverlay.ShowAlert(state.error.description);
				}
			});
		}
		else if(!username.Validate()) {
			DallenexOverlay.ShowAlert("Enter your username");
		}
		else if (!password.Validate()) {
			DallenexOverlay.ShowAlert("Enter your password");
		}
	}

	void HandleRegister() {
		overlay.ShowView<DallenexOverlayRegisterView>();

	}

	void HandleForgotten() {
		overlay.ShowView<DallenexOverlayForgottenPasswordView>();
	}

	void HandleSubmitButtonInputAction(InputElement element, InputElement.InputAction action, IInput input) {
		if(action == InputElement.InputAction.SELECT) {
			HandleLogin();
		}
	}

	void LateUpdate() {
		// Each tick moves 5% of the remaining gap toward its target per frame, so the gap shrinks
		// as 0.95^n; after about 45 frames roughly 10% of it is left.
		Color color = usernameTick.config.colors[0] - (usernameTick.config.colors[0] - ((username.Validate()) ? Color.white : Color.gray))*0.05f;
		usernameTick.config.colors = new Color[4] { color, color, color, color };
		usernameTick.UpdateColors();

		color = passwordTick.config.colors[0] - (passwordTick.config.colors[0] - ((password.Validate()) ? Color.white : Color.gray))*0.05f;
		passwordTick.config.colors = new Color[4] { color, color, color, color };
		passwordTick.UpdateColors();
	}

	

	void OnDisable() {
		submitButton.inputAction -= HandleSubmitButtonInputAction;
		registerButton.inputAction -= HandleRegisterButtonInputAction;
		forgottenPasswordButton.inputAction -= HandleForgottenPasswordButtonInputAction;

		menuSelector.onSelectMenuItem -= OnSelectMenuItem;
	}
}
