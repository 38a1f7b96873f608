/*
 * Runs the registration form, with four text fields, an opt-in toggle and a submit action reached
 * by button, form submit or the menu selector. Handlers are attached in OnEnable and removed in
 * OnDisable, so they fire only while the view is active. SubmitForm validates the fields in order
 * and rejects ages below 13. It then registers through the client API and shows the default view
 * on success, or an alert with the server's error on failure. LateUpdate eases each tick sprite's
 * colour toward a state colour every frame, so the ticks fade rather than snap.
 */
using UnityEngine;

using DallenexAPI;

public class DallenexOverlayRegisterView : BaseDallenexView {
	
	public DallenexUITextField username;
	public DallenexUITextField email;
	public DallenexUITextField password;
	public DallenexUITextField age;
	public DallenexUIForm form;
	public InputElement submitButton;

	public InputElement termsButton;
	public InputElement policyButton;

	public InputElement optInButton;

	public GeekSprite usernameTick;
	public GeekSprite emailTick;
	public GeekSprite passwordTick;
	public GeekSprite ageTick;
	public GeekSprite optInTick;

	public tk2dTextMesh introText;

	public MenuSelector menuSelector;
	
	/// <summary>
	/// Starts checked; only a select on the opt-in button flips it, and its value is sent with the
	/// registration.
	/// </summary>
	private bool optIn = true;

	void OnEnable () {
		
		form.submit += HandleFormSubmit;
		submitButton.inputAction += HandleSubmitButtonInputAction;
		termsButton.inputAction += HandleTermsInputAction;
		policyButton.inputAction += HandleTermsPolicyAction;
		optInButton.inputAction += HandleOptinButtonAction;

		menuSelector.onSelectMenuItem += OnSelectMenuItem;
	}

	void HandleOptinButtonAction (InputElement element, InputElement.InputAction action, IInput input)
	{
		if(action == InputElement.InputAction.SELECT) {
			optIn = !optIn;
		}
	}

	void OnSelectMenuItem (string itemId)
	{
		switch(itemId) {
		case "Back":
			DallenexOverlay.Close();
			break;
		case "UsernameField":
			username.StartInput();
			break;
		case "EmailField":
			email.StartInput();
			break;
		case "PasswordField":
			password.StartInput();
			break;
		case "AgeField":
			age.StartInput();
			break;
		// Selecting the opt-in entry here does nothing; the toggle changes only through
		// optInButton.
		case "OptInField":
			break;
		case "RegisterButton":
			SubmitForm();
			break;
		}
	}

	void Start () {
		introText.text = overlay.extension.GetRegisterIntroText();
		introText.Commit();
	}

	void HandleTermsInputAction (InputElement element, InputElement.InputAction action, IInput input) {
		if(action == InputElement.InputAction.SELECT) {
		}
	}

	void HandleTermsPolicyAction (InputElement element, InputElement.InputAction action, IInput input) {
		if(action == InputElement.InputAction.SELECT) {
		}
	}

	void HandleSubmitButtonInputAction (InputElement element, InputElement.InputAction action, IInput input) {
		if(action == InputElement.InputAction.SELECT) {
			SubmitForm();
		}
	}

	void SubmitForm () {
		// All four checks must pass before the age text is parsed.
		if(username.Validate() && email.Validate() && password.Validate() && age.Validate()) {
			// The age text is parsed twice, once for this check and once for the request.
			if(int.Parse(age.GetText()) >= 13) {
				DallenexClientAPI.instance.Register(username.GetText(), password.GetText(), email.GetText(), optIn, int.Parse(age.GetText()), (request, result, state) => {
					// The callback may arrive after the view is gone, so it acts only while alive.
					if(isAlive) {
						if(state.result == RequestState.Result.FAIL) {
							DallenexOverlay.ShowAlert(state.error.description);
						}
						else {
							overlay.ShowDefaultView();
						}
					}
				});
			}
			else {
				DallenexOverlay.ShowAlert("I'm sorry, you can't register\nif you are under 13.");
			}
		}
		else {
			// Reports only the first failing field, in form order.
			if(!username.Validate()) {
				DallenexOverlay.ShowAlert("Enter a username");
			}
			else if(!email.Validate()) {
				DallenexOverlay.ShowAlert("Enter an email");
			}
			else if(!password.Validate()) {
				DallenexOverlay.ShowAlert("Enter a password");
			}
			else if(!age.Validate()) {
				DallenexOverlay.ShowAlert("Enter your age");
			}
		}
	}
	
	void HandleFormSubmit () {
		SubmitForm();
	}

	void LateUpdate () {
		// Moves the colour 5% of the way to its target each frame: a gray channel of 0.5 heading
		// for white becomes 0.5 - (0.5 - 1) * 0.05 = 0.525. All four corner colours get the same
		// value.
		Color c = usernameTick.config.colors[0] - (usernameTick.config.colors[0] - (username.Validate() ? Color.white : Color.gray)) * 0.05f;
		usernameTick.config.colors = new Color[4] {c,c,c,c};
		usernameTick.UpdateColors();
		c = emailTick.config.colors[0] - (emailTick.config.colors[0] - (email.Validate() ? Color.white : Color.gray)) * 0.05f;
		emailTick.config.colors = new Color[4] {c,c,c,c};
		emailTick.UpdateColors();
		c = passwordTick.config.colors[0] - (passwordTick.config.colors[0] - (password.Validate() ? Color.white : Color.gray)) * 0.05f;
		passwordTick.config.colors = new Color[4] {c,c,c,c};
		passwordTick.UpdateColors();
		c = ageTick.config.colors[0] - (ageTick.config.colors[0] - (age.Validate() ? Color.white : Color.gray)) * 0.05f;
		ageTick.config.colors = new Color[4] {c,c,c,c};
		ageTick.UpdateColors();
		// The opt-in tick eases faster, 20% per frame, toward black when checked or toward
		// transparent white when unchecked.
		c = optInTick.config.colors[0] - (optInTick.config.colors[0] - (optIn ? Color.black : new Color(1,1,1,0))) * 0.2f;
		optInTick.config.colors = new Color[4] {c,c,c,c};
		optInTick.UpdateColors();
	}

	void OnDisable () {
		
		form.submit -= HandleFormSubmit;
		submitButton.inputAction -= HandleSubmitButtonInputAction;
		termsButton.inputAction -= HandleTermsInputAction;
		policyButton.inputAction -= HandleTermsPolicyAction;
		optInButton.inputAction -= HandleOptinButtonAction;


		menuSelector.onSelectMenuItem -= OnSelectMenuItem;
	}
}
