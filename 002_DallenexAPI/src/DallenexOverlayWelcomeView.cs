/*
 * Serves as the overlay's first screen, offering login, registration, guest play and Facebook.
 * Awake and Start hide the Facebook and guest options when the extension disables them, and Start
 * spreads the welcome text over the text meshes. Login and register switch views, while the guest
 * button creates an account with a bare RegisterRequest behind a loader. The Facebook button logs
 * in or reuses the current session, and failures arrive through OnFacebookFailed.
 */
using UnityEngine;

using DallenexAPI;

public class DallenexOverlayWelcomeView : BaseDallenexView {
	
	public InputElement loginButton;
	public InputElement registerButton;

	public InputElement guestButton;
	public InputElement facebookButton;

	public tk2dTextMesh[] introText;

	public MenuSelector menuSelector;

	protected override void Awake () {
		base.Awake();

		if(!overlay.extension.FacebookEnabled()) {
			facebookButton.gameObject.SetActive(false);
		}

	}

	void Start () {
		if(!overlay.extension.AllowGuests()) {
			// The parent is hidden so that whatever surrounds the button goes with it.
			guestButton.transform.parent.gameObject.SetActive( false );
		}

		// Each split line goes to one text mesh; lines beyond the mesh count are dropped and
		// unused meshes are hidden.
		string[] texts = overlay.extension.GetWelcomeIntroText().Split(new string[]{"\r\n","/\n","\n","\\n"}, System.StringSplitOptions.None );
		for(int i=0; i<introText.Length; i++) {
			if(texts.Length > i) {
				introText[i].text = texts[i];
				introText[i].Commit();
			}
			else {
				introText[i].gameObject.SetActive(false);
			}
		}
	}

	void OnEnable () {
		facebookButton.inputAction += HandleFacebookButton;
		loginButton.inputAction += HandleInputAction;
		registerButton.inputAction += HandleInputAction;
		guestButton.inputAction += HandleInputAction;
		FacebookWrapper.OnFacebookFailed += HandleFacebookFail;
		menuSelector.onSelectMenuItem += OnSelectMenuItem;
	}

	void OnSelectMenuItem (string itemId)
	{
		switch(itemId) {
		case "Back":
			DallenexOverlay.Close();
			break;
		case "LoginButton":
			DoLogin();
			break;
		case "RegisterButton":
			DoRegister();
			break;
		}
	}

	void DoLogin () {
		overlay.ShowView<DallenexOverlayLoginView>();
	}
	
	void DoRegister () {
		overlay.ShowView<DallenexOverlayRegisterView>();
	}

	void HandleInputAction (InputElement element, InputElement.InputAction action, IInput input) {

		if(action != InputElement.InputAction.SELECT)
			return;

		if(element == loginButton) {
			DoLogin();
		}
		else if(element == registerButton) {
			DoRegister();
		}
		else if(element == guestButton) {
			overlay.ShowLoader("Creating account..");
			client.HandleRequest(
				new RegisterRequest(),
				(request, result, state) => {
					if(state.result == RequestState.Result.FAIL) {
						DallenexOverlay.ShowAlert("Account creation failed..");
					}
					// The loader is hidden whether or not creation failed.
					overlay.HideLoader();
				}
			);
		}
	}

	void OnDisable () {
		facebookButton.inputAction -= HandleFacebookButton;
		loginButton.inputAction -= HandleInputAction;
		registerButton.inputAction -= HandleInputAction;
		guestButton.inputAction -= HandleInputAction;
		FacebookWrapper.OnFacebookFailed -= HandleFacebookFail;
		menuSelector.onSelectMenuItem -= OnSelectMenuItem;
	}

	void HandleFacebookFail () {
		overlay.HideLoader();
		DallenexOverlay.ShowAlert("Facebook connected failed..");
	}

	void HandleFacebookButton (InputElement element, InputElement.InputAction action, IInput input) {

		if(action != InputElement.InputAction.SELECT)
			return;

		// An existing session is handed on rather than logging in again.
		if(!FacebookWrapper.IsLoggedIn()) { 
			FacebookWrapper.Login();
		}
		else {
			FacebookWrapper.HandleNewSession();
		}
	}

}
