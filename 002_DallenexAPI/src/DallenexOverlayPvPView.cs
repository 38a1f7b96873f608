/*
 * Lists the player's Facebook friends as PvP labels, fifty per page. When the base view reports a
 * Facebook change, HandleFacebookUpdated clears the list and sends a connections request. That
 * handler stores the connections and sends a PvP request, and HandlePvPRequest merges both results
 * with the friend list into the cache of LabelDetails. ShowPage builds labels for one slice of
 * that cache, and page changes from paginationDisplay run it again. Selecting a label either opens
 * a wall post for a friend with no linked account or starts play through the overlay extension.
 */
using UnityEngine;
using System.Collections.Generic;

using DallenexAPI;

public class DallenexOverlayPvPView : DallenexOverlayFacebookListView {
	public const int ITEMS_PER_PAGE = 50;
	public PaginationDisplay paginationDisplay;
	public GameObject connectButton;

	/// <summary>
	/// Accounts matched to friends' Facebook IDs; HandlePvPRequest looks each friend up here when
	/// the friend has no PvP entry.
	/// </summary>
	List<FacebookConnectionsRequestResult.Connection> connections = new List<FacebookConnectionsRequestResult.Connection>();
	/// <summary>
	/// One entry per friend, in display order; ShowPage reads fixed-size slices of it.
	/// </summary>
	List<LabelDetails> cache = new List<LabelDetails>();

	protected override void OnEnable () {
		base.OnEnable();
		paginationDisplay.OnPageChanged += HandlePageChanged;
	}

	void HandlePageChanged (int page) {
		ShowPage( page );
	}

	protected override void OnDisable () {
		base.OnDisable();
		paginationDisplay.OnPageChanged -= HandlePageChanged;
	}

	protected override void HandleFacebookUpdated ()
	{
		base.HandleFacebookUpdated ();

		connectButton.SetActive(!facebookReady);
		paginationDisplay.gameObject.SetActive( facebookReady );

		// Resets to a single page until the PvP result supplies the real count.
		paginationDisplay.SetPage(1, 1);

		if(!facebookReady) {
			loaderText = string.Empty;
		}
		else {
			ClearList();
			loaderText = "Loading..";
			client.HandleRequest(
				new FacebookConnectionsRequest(FacebookWrapper.facebookIDList),
				HandleFacebookConnectionsRequest
			);
		}
	}

	void HandleFacebookConnectionsRequest (FacebookConnectionsRequest request, FacebookConnectionsRequestResult result, RequestState state) {
		// The view may have been torn down while the request was in flight, so the result is
		// dropped.
		if(!isAlive) {
			return;
		}
		if(state.result == RequestState.Result.FAIL) {
			loaderText = state.error.description;
			return;
		}

		this.connections = result.connections;

		client.HandleRequest(
			new PvPRequest(),
			HandlePvPRequest
		);
	}

	void ShowPage (int page) {
		// Page numbers start at 1: with 73 cached entries, page 2 gives fromIndex 50 and toIndex
		// 100, clamped to 73, so entries 50 to 72 are shown.
		int fromIndex = (page-1) * ITEMS_PER_PAGE;
		int toIndex = fromIndex + ITEMS_PER_PAGE;
		toIndex = Mathf.Min(cache.Count, toIndex);

		ClearList();

		for(int i=fromIndex; i<toIndex; i++) {
			LabelDetails label = cache[i];

			GameObject labelObject = CreateAndAnimate();
			PvPLabel pvpLabel = labelObject.GetComponent<PvPLabel>();
			pvpLabel.SetDetails( label.pvp, label.rewardText );
		}

		paginationDisplay.SetPage( page );
	}

	void HandlePvPRequest (PvPRequest request, PvPRequestResult result, RequestState state) {
		if(!isAlive) {
			return;
		}
		if(state.result == RequestState.Result.FAIL) {
			loaderText = state.error.description;
			return;
		}

		cache.Clear();
		ClearList();

		for(int i=0; i<FacebookWrapper.friends.Count; i++) {
			// Skips a friend ID that already has an entry, so each ID appears once.
			if( cache.Find(obj => obj.user.facebookID == FacebookWrapper.friends[i].id) != null ) {
				continue;
			}
			LabelDetails label = new LabelDetails();

			PvP pvp = result.pvpList.Find( obj => FacebookWrapper.friends[i].id == obj.theirGhost.user.facebookID );
			if(pvp != null) {
				label.pvp = pvp;
				label.rewardText = overlay.extension.PvPReward( pvp );
				label.user = pvp.theirGhost.user;
				
				// Reversing, adding and reversing again puts the label at the front, so friends
				// with a PvP or a linked account come before invite-only ones.
				cache.Reverse();
				cache.Add(label);
				cache.Reverse();
			}
			else {

				FacebookConnectionsRequestResult.Connection connection = connections.Find( obj => obj.facebookID == FacebookWrapper.friends[i].id );

				User user = new User();
				// An id of -1 marks a friend with no linked account; HandleinputAction checks it
				// to choose the wall post.
				user.id = connection == null ? -1 : connection.userID;
				user.facebookID = FacebookWrapper.friends[i].id;

				pvp = new PvP();
				pvp.ghost_a = new Ghost() {
					user = client.userManager.localUser
				};
				pvp.ghost_b = new Ghost() {
					user = user
				};
				label.pvp = pvp;

				label.rewardText = connection != null ? "Challenge" : "Invite";
				label.user = user;

				if(connection != null) {
					cache.Reverse();
					cache.Add(label);
					cache.Reverse();
				}
				else {
					// Invite-only friends are appended, so they stay in friend-list order at the
					// end.
					cache.Add(label);
				}

			}

		}

		// The page count rounds up: 120 entries give 119 / 50 + 1 = 3 pages, and an empty cache
		// gives -1 / 50 + 1 = 1 page, since integer division truncates toward zero.
		paginationDisplay.SetPage( 1, (cache.Count - 1) / ITEMS_PER_PAGE + 1 );

		ShowPage(1);

		loaderText = string.Empty;
	}

	class LabelDetails {
		public PvP pvp;
		public string rewardText;
		public User user;
	}

	protected override void HandleinputAction (InputElement element, InputElement.InputAction action, IInput input)
	{
		base.HandleinputAction (element, action, input);

		if(action != InputElement.InputAction.SELECT)
			return;

		PvPLabel pvpLabel = element.GetComponent<PvPLabel>();
		if(pvpLabel == null) {
			return;
		}
		// A friend with no linked account gets a wall post instead of a match; every other case
		// starts play.
		if(pvpLabel.pvp.theirGhost.user.id == -1) {
			FacebookWrapper.ShowWallPostDialog( pvpLabel.pvp.theirGhost.user.facebookID, FacebookWrapper.settings.postToWallText );
		}
		else if(pvpLabel.pvp.theirGhost.id == -1) {
			overlay.extension.PlayPvP( pvpLabel.pvp );
		}
		else if(pvpLabel.pvp.myGhost.id == -1) {
			overlay.extension.PlayPvP( pvpLabel.pvp );
		}
		else {
			overlay.extension.PlayPvP( pvpLabel.pvp );
		}
	}
}
