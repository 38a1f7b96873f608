/*
 * Forgotten-password form. The submit button or the "SubmitButton" menu item validates the email
 * field; a valid email shows a loader and sends a reset request, and both outcomes are reported as
 * alerts. Back and login choices return to the login view. LateUpdate fades the email tick toward
 * white or gray each frame, and handlers are attached in OnEnable and removed in OnDisable.
 */
using UnityEngine;

using DallenexAPI;
using P31RestKit;

public class DallenexOverlayForgottenPasswordView : BaseDallenexView {

	public DallenexUITextField email;

	public InputElement submitButton;
	public InputElement loginButton;

	public GeekSprite emailTick;

	public MenuSelector menuSelector;

	void OnEnable() {
		submitButton.inputAction += HandleSubmitButtonInputAction;
		loginButton.inputAction += HandleLoginButtonInputAction;

		menuSelector.onSelectMenuItem += OnSelectMenuItem;
	}

	void HandleLoginButtonInputAction(InputElement element, InputElement.InputAction action, IInput input) {
		if(action == InputElement.InputAction.SELECT) {
			DoLogin();
		}
	}

	void HandleSubmitButtonInputAction(InputElement element, InputElement.InputAction action, IInput input) {
		if(action == InputElement.InputAction.SELECT) {
			DoSubmit();
		}
	}

	void OnSelectMenuItem(string itemId) {
		switch(itemId) {
			case "Back": DoLogin(); break;
			case "EmailField": email.StartInput(); break;
			case "SubmitButton": DoSubmit(); break; 
			case "BackToLoginButton": DoLogin(); break;
		}
	}

	void DoSubmit() {
		if(email.Validate()) {
			overlay.ShowLoader("Requesting..");

			client.HandleRequest<ForgottenPasswordRequest, ForgottenPasswordRequestResult>(new ForgottenPasswordRequest(email.GetText()), delegate(ForgottenPasswordRequest request, ForgottenPasswordRequestResult result, RequestState state) {
				overlay.HideLoader();
				
				// The loader is hidden before the isAlive check, so it is dismissed even if this
				// view has already closed.
				if (!isAlive) return;
				if (state.result == RequestState.Result.FAIL) {
					DallenexOverlay.ShowAlert(state.error.description);
				}
				else {
					DallenexOverlay.ShowAlert("Email sent!");
				}
			});
		}
		else if(!email.Validate()) {
			DallenexOverlay.ShowAlert("Enter your email");
		}
	}

	void DoLogin() {
		overlay.ShowView<DallenexOverlayLoginView>();
	}

	void LateUpdate() {
		// Each frame the tick colour moves 5% of the remaining way toward white (valid) or gray. A
		// channel at 0.5 heading to 1.0 becomes 0.525, and all four corner colours get that same
		// value.
		Color color = emailTick.config.colors[0] - (emailTick.config.colors[0] - ((email.Validate()) ? Color.white : Color.gray))*0.05f;
		emailTick.config.colors = new Color[4] { color, color, color, color };
		emailTick.UpdateColors();
	}

	void OnDisable() {
		submitButton.inputAction -= HandleSubmitButtonInputAction;
		loginButton.inputAction -= HandleLoginButtonInputAction;

		menuSelector.onSelectMenuItem -= OnSelectMenuItem;
	}
}
