/*
 * Challenge list. When opened by a logged-in user it shows a loading text and sends a GhostRequest
 * built from 8, the extension's world challenge rating and 100. Otherwise it redirects to the
 * welcome view. Each returned ghost gets a clone of the hidden challengeLabel template, stacked
 * downward in the scroll area with a staggered slide-in. Clicking a clone passes its ghost to the
 * extension's PlayGhost.
 */
using UnityEngine;
using DallenexAPI;

public class DallenexOverlayChallengeView : BaseDallenexView {
	public GameObject challengeLabel;
	public CameraInputHandler scrollInput;
	public ScrollArea scrollArea;
	public tk2dTextMesh loadingText;
	
	void OnEnable() {}
	
	void Update () {
		// Keeps the scroll input handler at the overlay's position every frame.
		scrollInput.transform.position = overlay.transform.position;
	}
	
	void OnDisable() {
	}
	
	public override void Opened () {
		base.Opened ();

		challengeLabel.SetActive(false);

		if(!client.isLoggedIn) {
			overlay.ShowView<DallenexOverlayWelcomeView>();
		} else {
			loadingText.gameObject.SetActive(true);
			loadingText.text = "Loading....";
			loadingText.Commit();
			client.HandleRequest<GhostRequest, GhostRequestResult>(new GhostRequest( 8, overlay.extension.GetWorldChallengeRating(), 100 ), HandleGhostRequest);
		}
	}
	
	private void HandleGhostRequest (GhostRequest request, GhostRequestResult result, RequestState state) {
		// Replies that arrive while isAlive is false are dropped without touching the UI.
		if(!isAlive) return;
		
		if(result.ghosts.Count == 0) {
			loadingText.text = "No challenges found";
			loadingText.Commit();
		} else {
			loadingText.gameObject.SetActive(false);
		}

		// Rows start at the template's y and step down 0.25 each. Each row's slide-in starts 0.1
		// seconds later than the one before it.
		float y = challengeLabel.transform.localPosition.y;
		for(int i = 0; i < result.ghosts.Count; i++) {
			GameObject cLabel = Instantiate(challengeLabel) as GameObject;
			cLabel.SetActive(true);
			cLabel.SetActive(true);
			
			cLabel.transform.parent = challengeLabel.transform.parent;
			cLabel.transform.localScale = new Vector3(1f, 1f, 1f);
			cLabel.transform.localPosition = new Vector3(challengeLabel.transform.localPosition.x, y, challengeLabel.transform.localPosition.z);
			var moveTween = cLabel.AddComponent<DMoveTween>();
			moveTween.easing = DTween.Easing.EASEOUTSINE;
			moveTween.delay = i * 0.1f;
			moveTween.moveFromRelative(new Vector3(0f, -10f, 0f));
			
			var label = cLabel.GetComponent<ChallengeLabel>();
			label.SetDetails(result.ghosts[i], overlay.extension.GhostReward(result.ghosts[i]));
			y -= 0.25f;
			
			cLabel.GetComponentInChildren<InputElement>().inputAction += HandleinputAction;
		}
		
		// The content is never shorter than the visible bounds. With the template at y 0 and six
		// rows, y ends at -1.5, so the height is at least 1.6 and y is set to its negative so the
		// content extends downward.
		scrollArea.contentExtents.height = Mathf.Max(scrollArea.boundExtents.height, Mathf.Abs(y) + 0.1f);
		scrollArea.contentExtents.y = -scrollArea.contentExtents.height;
	}
	
	private void HandleinputAction(InputElement element, InputElement.InputAction action, IInput input) {
		// Only a touch lifted as a click starts a challenge, so scroll drags do not launch
		// one.
		if(action != InputElement.InputAction.CLICK || !input.IsConsideredClick()) return;
		var label = element.GetComponent<ChallengeLabel>();
		overlay.extension.PlayGhost(label.ghost);
	}
}
