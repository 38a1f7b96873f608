/*
 * Paged global leaderboard. Opened loads page 1, and pagination changes or the Next/Prev menu
 * items route through LoadPage. LoadPage blocks re-entry with isLoading, clears the rows, shows
 * loading text and calls MakeRequest. MakeRequest serves from a static TTL cache keyed by object
 * name and zero-based page, or else asks the server, and HandleLeaderboardRequest caches a
 * successful reply. Both routes end in Load, which rebuilds the rows and the page count.
 * MakeRequest and HandleLeaderboardRequest are virtual for subclasses.
 */
using UnityEngine;
using System.Collections.Generic;

using DallenexAPI;

public class DallenexOverlayLeaderboardView : BaseDallenexView {

	

	public float itemSize = 0.25f;

	public tk2dTextMesh loadingText;
	public GameObject scoreLabel;
	public ScrollArea scrollArea;
	public CameraInputHandler scrollInput;
	public PaginationDisplay pagination;
	protected bool isLoading = false;

	public MenuSelector menuSelector;

	/// <summary>
	/// Used both as the request's page size and as the divisor for the total page count.
	/// </summary>
	protected int PAGE_SIZE = 25;
	/// <summary>
	/// Passed as the lifetime of each cached entry.
	/// </summary>
	protected double CACHE_TTL = 300;
	/// <summary>
	/// Static, so cached pages outlive any single view instance. The key includes gameObject.name,
	/// so views on differently named objects keep separate entries.
	/// </summary>
	static protected TTLCollection<LeaderboardRequestResult> cache = new TTLCollection<LeaderboardRequestResult>(true);

	protected List<GameObject> currentTabs = new List<GameObject>();

	public override void Opened() {
		base.Opened();
		scoreLabel.SetActive(false);

		LoadPage(1);
	}

	void OnEnable() {
		pagination.OnPageChanged += HandlePageChanged;
		menuSelector.onSelectMenuItem += OnSelectMenuItem;
	}

	void OnDisable() {
		pagination.OnPageChanged -= HandlePageChanged;
		menuSelector.onSelectMenuItem -= OnSelectMenuItem;
	}

	void OnSelectMenuItem(string itemId) {
		switch(itemId) {
			case "Back": DallenexOverlay.Close(); break;
			case "Next": pagination.DoNext(); break;
			case "Prev": pagination.DoPrev(); break;
		}
	}

	void LoadPage(int page) {
		// Page changes are ignored while a load is in progress. isLoading is cleared in Load, or
		// when the request fails.
		if(isLoading) return;

		isLoading = true;
		ClearAll();

		loadingText.gameObject.SetActive(true);
		loadingText.text = "Loading....";
		loadingText.Commit();
		pagination.SetPage(page);

		MakeRequest();
	}

	protected virtual void MakeRequest() {
		// Pagination is one-based and the server is zero-based: page 3 on an object named "Board"
		// looks up "Board2".
		TTLData<LeaderboardRequestResult> cacheEntry = cache.Get(gameObject.name + (pagination.GetCurrentPage() - 1));

		if(cacheEntry != null) {
			// On a cache hit Load runs at once, inside LoadPage, and clears isLoading before
			// LoadPage returns.
			Load(cacheEntry.data);
			return;
		}

		client.HandleRequest<LeaderboardRequest, LeaderboardRequestResult>(new LeaderboardRequest(pagination.GetCurrentPage()-1, PAGE_SIZE), HandleLeaderboardRequest);
	}

	void Update() {
		scrollInput.transform.position = overlay.transform.position;
	}

	void HandlePageChanged(int page) {
		LoadPage(page);
	}

	void ClearAll() {
		for(int i = 0; i < currentTabs.Count; i++) {
			GameObject.Destroy(currentTabs[i]);
		}

		currentTabs.Clear();
	}

	protected void Load(LeaderboardRequestResult result) {
		ClearAll();
		isLoading = false;
		
		if(result.scores.Count == 0) {
			loadingText.text = "No scores found";
			loadingText.Commit();
		}
		else {
			loadingText.gameObject.SetActive(false);
		}
		
		// Page count is total / PAGE_SIZE rounded up: 51 scores at 25 per page gives 3 pages. The
		// zero-based result.page is shifted back by one for display.
		pagination.SetPage(result.page + 1, Mathf.CeilToInt(result.total / (float)PAGE_SIZE));


		float y = scoreLabel.transform.localPosition.y;
		for(int i = 0; i < result.scores.Count; i++) {
			GameObject label = Instantiate(scoreLabel) as GameObject;
			label.SetActive(true);
			label.transform.parent = scoreLabel.transform.parent;
			label.transform.localScale = new Vector3(1f, 1f, 1f);
			label.transform.localPosition = new Vector3(scoreLabel.transform.localPosition.x, y, 0f);

			//Animate
			DMoveTween moveTween = label.AddComponent<DMoveTween>();
			moveTween.easing = DTween.Easing.EASEOUTSINE;
			// Rows cascade 0.1 s apart, so the 25th row of a full page starts after 2.4 s.
			moveTween.delay = i * 0.1f;
			moveTween.moveFromRelative(new Vector3(0f, -10f, 0f));	

			LeaderboardLabel leaderboardLabel = label.GetComponent<LeaderboardLabel>();
			leaderboardLabel.SetDetails(result.scores[i]);

			leaderboardLabel.rankText.text = result.scores[i].rank.ThousandSeperate();
			leaderboardLabel.rankText.Commit();

			leaderboardLabel.usernameText.text = result.scores[i].user.GetPresentableName();
			leaderboardLabel.usernameText.Commit();

			leaderboardLabel.scoreText.text = result.scores[i].score.ThousandSeperate();
			leaderboardLabel.scoreText.Commit();
			
			y -= itemSize;


			currentTabs.Add(label);
		}

		// Same sizing as elsewhere: the visible height, or the rows' extent plus 0.1 if that is
		// larger.
		scrollArea.contentExtents.height = Mathf.Max(scrollArea.boundExtents.height, Mathf.Abs(y) + 0.1f);
		scrollArea.contentExtents.y = -scrollArea.contentExtents.height;
		scrollArea.ScrollToTop();
	}

	protected virtual void HandleLeaderboardRequest(LeaderboardRequest request, LeaderboardRequestResult result, RequestState state) {
		if(!isAlive) return;

		if(state.result == RequestState.Result.FAIL) {
			// Clearing the flag on failure lets a later page change retry; the old rows were
			// already removed by LoadPage.
			isLoading = false;
			loadingText.text = state.error.description;
			loadingText.Commit();
			return;
		}

		// Only successful results are cached, under the returned zero-based page in the same
		// name-plus-page form that MakeRequest reads.
		cache.Set(gameObject.name + result.page, new TTLData<LeaderboardRequestResult>(result, CACHE_TTL));
		Load(result);
	}
}
