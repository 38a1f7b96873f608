/*
 * Shows the Facebook friends leaderboard inside the overlay. Opened initialises the Facebook
 * wrapper and, when the player has both a Facebook session and a linked facebookID, shows
 * "Loading...." and requests scores for the wrapper's friend ID list; otherwise it just blanks the
 * loading text. The request callback clones a hidden template label once per score and stacks the
 * clones downward. It subscribes each clone to the row tap handler and records it in listening so
 * OnDisable can unsubscribe it. The Facebook button's sprite and its action both switch on that
 * same readiness check.
 */
using UnityEngine;
using System.Collections.Generic;

using DallenexAPI;

public class DallenexOverlayFacebookLeaderboardView : BaseDallenexView {

	public InputElement facebookButton;
	public CameraInputHandler scrollInput;
	public tk2dTextMesh loadingText;
	public GameObject scoreLabel;
	public ScrollArea scrollArea;

	private List<User> displaying = new List<User>();
	private List<InputElement> listening = new List<InputElement>();

	public override void Opened() {
		base.Opened();

		FacebookWrapper.Init();
		// The template row stays hidden; it exists only to be cloned by CreateLabel.
		scoreLabel.SetActive(false);

		// Readiness needs both a live Facebook session and a facebookID on the local user; without
		// either, no request is sent.
		if(FacebookWrapper.IsLoggedIn() && !string.IsNullOrEmpty(client.userManager.localUser.facebookID)) {
			loadingText.gameObject.SetActive(true);
			loadingText.text = "Loading....";
			loadingText.Commit();
	
			// The reply arrives later in HandleLeaderboardRequest, which must cope with the view
			// having closed in the meantime.
			client.HandleRequest<FacebookLeaderboardRequest, FacebookLeaderboardRequestResult>(new FacebookLeaderboardRequest(FacebookWrapper.facebookIDList), HandleLeaderboardRequest);
		}
		else {
			loadingText.gameObject.SetActive(true);
			loadingText.text = string.Empty;
			loadingText.Commit();
		}

		UpdateFacebookButton();

	}

	void Update() {
		// Each frame the scroll input handler is moved to the overlay's position so it follows the
		// overlay wherever it is placed.
		scrollInput.transform.position = overlay.transform.position;
	}

	void OnEnable() {
		FacebookWrapper.OnFacebookFriendsUpdated += HandleFacebookFriendsUpdated;
		facebookButton.inputAction += HandleFacebookInputAction;
	}

	void OnDisable() {
		FacebookWrapper.OnFacebookFriendsUpdated -= HandleFacebookFriendsUpdated;
		facebookButton.inputAction -= HandleFacebookInputAction;
		// Row handlers added in HandleLeaderboardRequest are removed here; the row objects
		// themselves are left in place.
		foreach(InputElement element in listening) {
			element.inputAction -= HandleInputAction;
		}
		listening.Clear();
	}

	void HandleFacebookInputAction(InputElement element, InputElement.InputAction action, IInput input) {
		if(action == InputElement.InputAction.SELECT) {
			// A ready user gets the share dialog; anyone else is sent to Facebook login.
			if(FacebookWrapper.IsLoggedIn() && !string.IsNullOrEmpty(client.userManager.localUser.facebookID)) {
				FacebookWrapper.ShowWallPostDialog();
			}
			else {
				FacebookWrapper.Login();
			}
		}
	}

	void HandleFacebookFriendsUpdated() {
		if(FacebookWrapper.IsLoggedIn() && !string.IsNullOrEmpty(client.userManager.localUser.facebookID)) {
			// Once a friend update finds the user ready, the overlay is asked to show this same
			// view again, passing true.
			overlay.ShowView<DallenexOverlayFacebookLeaderboardView>(true);
		}

		UpdateFacebookButton();
	}

	void UpdateFacebookButton() {
		if(FacebookWrapper.IsLoggedIn() && !string.IsNullOrEmpty(client.userManager.localUser.facebookID)) {
			facebookButton.GetComponent<GeekSprite>().SwapSprite(new GeekSpriteReference("DallenexGeekSprites", "FacebookShareButton"));
		}
		else {
			facebookButton.GetComponent<GeekSprite>().SwapSprite(new GeekSpriteReference("DallenexGeekSprites", "FacebookConnectButton"));
		}
	}

	void HandleLeaderboardRequest(FacebookLeaderboardRequest request, FacebookLeaderboardRequestResult result, RequestState state) {
		// isAlive guards against touching UI objects after the view has gone away before the reply
		// came back.
		if(!isAlive) return;

		if(state.result == RequestState.Result.FAIL) {
			// On failure the server's error description replaces "Loading...." and stays visible.
			loadingText.text = state.error.description;
			loadingText.Commit();
			return;
		}

		scrollArea.ScrollToTop();

		// "No scores found" appears only when both the score list and the friend list are empty.
		// If scores are empty but friends exist, the text is simply hidden.
		if(result.scores.Count == 0 && FacebookWrapper.friends.Count == 0) {
			loadingText.text = "No scores found";
			loadingText.Commit();
		}
		else {
			loadingText.gameObject.SetActive(false);
		}

		// Rows start at the template's y and step down 0.25 each: with the template at 0.5 and
		// three scores, rows sit at 0.5, 0.25 and 0.0, and y ends at -0.25.
		float y = scoreLabel.transform.localPosition.y;
		for(int i = 0; i < (result.scores.Count); i++) {
			//Duplicate
			GameObject label = CreateLabel(y);

			label.SetActive(true);
			label.gameObject.SetActive(true);

			LeaderboardLabel component = label.GetComponent<LeaderboardLabel>();
			Score score = result.scores[i];
			// A null entry still gets a visible, subscribed label, but no details and no entry in
			// displaying.
			if(score != null) {
				component.SetDetails(score);
				displaying.Add(score.user);
			}

			InputElement element = label.GetComponent<InputElement>();
			element.inputAction += HandleInputAction;
			listening.Add(element);

			y -= 0.25f;
		}

		int cutoff = 0;
		for(int i = 0; (i < cutoff && i < FacebookWrapper.friends.Count); i++) {

			//Duplicate
			if(displaying.Find(delegate(User obj) {
				return obj.facebookID == FacebookWrapper.friends[i].id;
			}) != null) continue;

			GameObject label = CreateLabel(y);

			label.SetActive(true);
			label.gameObject.SetActive(true);


			LeaderboardLabel component = label.GetComponent<LeaderboardLabel>();

			User user = new User();
				user.id = -1;
				user.facebookID = FacebookWrapper.friends[i].id;

			component.SetDetails(new Score() {
				user = user,
				rank = displaying.Count + 1
			});
			component.facebookID = user.facebookID;
			component.scoreText.text = "Invite";
			component.scoreText.Commit();
		
			displaying.Add(user);

			InputElement element = label.GetComponent<InputElement>();
			element.inputAction += HandleInputAction;
			listening.Add(element);

			y -= 0.25f;
		}

		// Content height is the larger of the visible area and the rows' extent plus 0.1: y ending
		// at -2.25 gives 2.35. Setting y to minus that height makes the content extend downward
		// from the top.
		scrollArea.contentExtents.height = Mathf.Max(scrollArea.boundExtents.height, Mathf.Abs(y) + 0.1f);
		scrollArea.contentExtents.y = -scrollArea.contentExtents.height;
	}

	/// <summary>
	/// Clones the template under the same parent at the given y. It adds a tween that starts each
	/// row 10 units below its place and eases it in. The delay is displaying.Count × 0.1 s, read
	/// before the row's user is added, so rows cascade at 0 s, 0.1 s, 0.2 s and so on.
	/// </summary>
	GameObject CreateLabel(float y) {
		GameObject label = Instantiate(scoreLabel) as GameObject;
		label.transform.parent = scoreLabel.transform.parent;
		// Assigning transform.parent keeps the world transform, so local scale and position are
		// set explicitly afterwards.
		label.transform.localScale = new Vector3(1f, 1f, 1f);
		label.transform.localPosition = new Vector3(scoreLabel.transform.localPosition.x, y, 0f);

		//Animate
		DMoveTween moveTween = label.AddComponent<DMoveTween>();
		moveTween.easing = DTween.Easing.EASEOUTSINE;
		moveTween.delay = displaying.Count * 0.1f;
		moveTween.moveFromRelative(new Vector3(0f, -10f, 0f));	

		return label;
	}

	/// <summary>
	/// Row taps act only on SELECT and only when the user is Facebook-ready. They open a wall post
	/// to the row's facebookID with the configured text, and rows without a facebookID do nothing.
	/// </summary>
	void HandleInputAction(InputElement element, InputElement.InputAction action, IInput input) {
		if(action != InputElement.InputAction.SELECT) return;

		if(!FacebookWrapper.IsLoggedIn() || string.IsNullOrEmpty(client.userManager.localUser.facebookID)) return;

		LeaderboardLabel component = element.GetComponent<LeaderboardLabel>();
		if(!string.IsNullOrEmpty(component.facebookID)) {
			FacebookWrapper.ShowWallPostDialog(component.facebookID, FacebookWrapper.settings.postToWallText);
		}


	}

}
