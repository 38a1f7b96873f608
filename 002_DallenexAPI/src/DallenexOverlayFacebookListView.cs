/*
 * Base view for overlay lists driven by Facebook data. Opened hides the template row, initialises
 * the wrapper, and sends a player who is not logged in to the welcome view; otherwise it calls
 * HandleFacebookUpdated, which here only refreshes the button and which subclasses override to
 * build their list. Subclasses add rows through CreateAndAnimate, which clones, positions,
 * animates and subscribes each row and grows the scroll extents. ClearList undoes all of that. The
 * protected lists currentList and displaying are state shared with subclasses.
 */
using UnityEngine;

using DallenexAPI;
using System.Collections.Generic;

public class DallenexOverlayFacebookListView : BaseDallenexView {
	public tk2dTextMesh loadingText;
	public InputElement facebookButton;
	public GameObject challengeLabel;
	public ScrollArea scrollArea;
	public CameraInputHandler scrollInput;

	protected List<User> displaying = new List<User>();
	protected List<GameObject> currentList = new List<GameObject>();

	/// <summary>
	/// True only when a Facebook session exists and the local user has a non-empty facebookID.
	/// </summary>
	public bool facebookReady {
		get {
			return (FacebookWrapper.IsLoggedIn() && !string.IsNullOrEmpty(client.userManager.localUser.facebookID));
		}
	}

	public override void Opened() {
		base.Opened();
		challengeLabel.SetActive(false);

		FacebookWrapper.Init();
	
		if(!client.isLoggedIn) {
			overlay.ShowView<DallenexOverlayWelcomeView>();
			// Returning here keeps HandleFacebookUpdated from running for a player who is not
			// logged in.
			return;
		}
		
		HandleFacebookUpdated();
		
	}

	/// <summary>
	/// Overrides that skip the base call lose these subscriptions, and then the matching removals
	/// in OnDisable have nothing to remove.
	/// </summary>
	protected virtual void OnEnable() {
		FacebookWrapper.OnFacebookFriendsUpdated += HandleFacebookUpdated;
		// User-data changes only refresh the button sprite; friend updates go through the
		// overridable HandleFacebookUpdated.
		FacebookWrapper.OnUserDataUpdated += UpdateFacebookButton;
		facebookButton.inputAction += HandleFacebookInputAction;
	}

	void Update() {
		scrollInput.transform.position = overlay.transform.position;
	}

	protected virtual void OnDisable() {
		FacebookWrapper.OnFacebookFriendsUpdated -= HandleFacebookUpdated;
		FacebookWrapper.OnUserDataUpdated -= UpdateFacebookButton;
		facebookButton.inputAction -= HandleFacebookInputAction;
	}

	void HandleFacebookInputAction(InputElement element, InputElement.InputAction action, IInput input) {
		if(action == InputElement.InputAction.SELECT) {
			if(facebookReady) {
				FacebookWrapper.ShowWallPostDialog();
			}
			else {
				FacebookWrapper.Login();
			}
		}
	}

	protected virtual void ClearList() {
		foreach(GameObject challenge in currentList) {
			// Each row's handler is removed before the row is destroyed, mirroring the
			// subscription in CreateAndAnimate.
			challenge.GetComponentInChildren<InputElement>().inputAction -= HandleinputAction;
			Destroy(challenge);
		}

		currentList.Clear();
		displaying.Clear();

		scrollArea.ScrollToTop();
	}

	/// <summary>
	/// Does nothing by default; subclasses override it to react to row taps.
	/// </summary>
	protected virtual void HandleinputAction(InputElement element, InputElement.InputAction action, IInput input) {
	}

	protected virtual void HandleFacebookUpdated() {
		UpdateFacebookButton();
	}

	protected GameObject CreateAndAnimate() {
		GameObject challenge = Instantiate(challengeLabel) as GameObject;
		challenge.SetActive(true);
		challenge.gameObject.SetActive(true);
		challenge.transform.parent = challengeLabel.transform.parent;
		challenge.transform.localScale = new Vector3(1f, 1f, 1f);
		// Each row's y is the template's y minus count × 0.25, so the third row (count 2) sits 0.5
		// below the template. Its tween delay is count × 0.1 s.
		challenge.transform.localPosition = new Vector3(challengeLabel.transform.localPosition.x, challengeLabel.transform.localPosition.y + -currentList.Count * 0.25f, 0f);

		//Animate
		DMoveTween moveTween = challenge.AddComponent<DMoveTween>();
		moveTween.easing = DTween.Easing.EASEOUTSINE;
		moveTween.delay = currentList.Count * 0.1f;
		moveTween.moveFromRelative(new Vector3(0f, -10f, 0f));	

		challenge.GetComponentInChildren<InputElement>().inputAction += HandleinputAction;
		currentList.Add(challenge);


		// Extents grow with every added row: 10 rows give max(bound height, 2.6).
		scrollArea.contentExtents.height = Mathf.Max(scrollArea.boundExtents.height, ((float)currentList.Count * 0.25f) + 0.1f);
		scrollArea.contentExtents.y = -scrollArea.contentExtents.height;

		return challenge;
	}

	void UpdateFacebookButton() {
		if(facebookReady) {
			facebookButton.GetComponent<GeekSprite>().SwapSprite(new GeekSpriteReference("DallenexGeekSprites", "FacebookShareButton"));
		}
		else {
			facebookButton.GetComponent<GeekSprite>().SwapSprite(new GeekSpriteReference("DallenexGeekSprites", "FacebookConnectButton"));
		}
	}

	

	/// <summary>
	/// Only the exact empty string hides the loading text; any other value is shown.
	/// </summary>
	public string loaderText {
		set {
			loadingText.text = value;
			loadingText.Commit();
			loadingText.gameObject.SetActive(value != string.Empty);
		}
	}
}
