/*
 * Shows one of four player ranks in the attached tk2dTextMesh, fetched once when the object
 * starts. A static TTLCollection shared by all instances caches each rank type under its enum
 * name, so a cached rank is shown at once with no request. On a cache miss, an animated dot
 * placeholder runs while the matching request is in flight. Its callback stops the animation, then
 * shows and caches the rank, or shows "--" on failure. isAlive, set by OnEnable and OnDisable,
 * makes callbacks that arrive while the component is disabled do nothing.
 */
using UnityEngine;
using DallenexAPI;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(tk2dTextMesh))]
public class DallenexRankDisplay : MonoBehaviour {

	public enum RankType {
		Progress,
		ProgressFriends,
		LeaderBoard,
		LeaderBoardFriends,
	}

	/// <summary>
	/// Lifetime given to every cached rank's TTLData; the static cache uses autoExpire true, so
	/// older entries are dropped on the next Get or Set.
	/// </summary>
	private const double CACHE_TTL = 200;
	private static TTLCollection<DefaultedPlayerPrefInt> cache = new TTLCollection<DefaultedPlayerPrefInt>(true);

	public RankType rankType;
	
	private bool isAlive = true;
	
	/// <summary>
	/// Looks up the component on every access; RequireComponent makes sure it exists.
	/// </summary>
	public tk2dTextMesh textMesh {
		get {
			return gameObject.GetComponent<tk2dTextMesh>();
		}
	}
	
	void OnEnable() {
		isAlive = true;
	}
	 
	void OnDisable() {
		isAlive = false;
	}
	
	void Start() {
		// The key is the enum name, e.g. "LeaderBoard", so every display of the same type shares
		// one cached rank.
		TTLData<DefaultedPlayerPrefInt> cacheData = cache.Get(rankType.ToString());
		if(cacheData != null) {
			textMesh.text = cacheData.data.current.ThousandSeperate();
			textMesh.Commit();
			
		} else {
			// Started by name so the callbacks can stop it with StopCoroutine("UpdateText"); a
			// coroutine started by string can only be stopped by string.
			StartCoroutine("UpdateText");
			
			if(rankType == RankType.Progress) {
				DallenexClientAPI.instance.HandleRequest<ProgressRankRequest, ProgressRankRequestResult>(new ProgressRankRequest(DallenexClientAPI.instance.userManager.localUser.progress.exp), (ProgressRankRequest request, ProgressRankRequestResult result, RequestState state) => {
					// A result that arrives while disabled leaves the text as it is and caches
					// nothing.
					if(!isAlive) return;
					
					StopCoroutine("UpdateText");
					// A rank of 0 is treated like a failed request: it is shown as "--" and never
					// cached.
					if(state.result == RequestState.Result.SUCCESS && result.rank != 0) {
						textMesh.text = result.rank.ThousandSeperate();
						// String plus enum gives the enum name, so the key is e.g.
						// "cachedRankDataProgress".
						DefaultedPlayerPrefInt data = new DefaultedPlayerPrefInt("cachedRankData"+this.rankType, result.rank);
						data.current = result.rank;
						
						cache.Set(this.rankType.ToString(), new TTLData<DefaultedPlayerPrefInt>(data, CACHE_TTL));
					} else {
						textMesh.text = "--";
					}
					textMesh.Commit();
				});
			} 
			
			
			else if(rankType == RankType.ProgressFriends && FacebookWrapper.IsLoggedIn() && !string.IsNullOrEmpty(DallenexClientAPI.instance.userManager.localUser.facebookID)) {
				List<string> friendList = new List<string>();
				
				// Collects the ids of FacebookWrapper.friends to send with the request.
				foreach(FacebookWrapper.Friend friend in FacebookWrapper.friends) {
					friendList.Add(friend.id);
				}
				
				DallenexClientAPI.instance.HandleRequest<FacebookProgressRankRequest, FacebookProgressRankRequestResult>(new FacebookProgressRankRequest(friendList, DallenexClientAPI.instance.userManager.localUser.progress.exp), (FacebookProgressRankRequest request, FacebookProgressRankRequestResult result, RequestState state) => {
					if(!isAlive) return;
					
					StopCoroutine("UpdateText");
					if(state.result == RequestState.Result.SUCCESS && result.rank != 0) {
						textMesh.text = result.rank.ThousandSeperate();
						DefaultedPlayerPrefInt data = new DefaultedPlayerPrefInt("cachedRankData"+this.rankType, result.rank);
						data.current = result.rank;
						
						cache.Set(this.rankType.ToString(), new TTLData<DefaultedPlayerPrefInt>(data, CACHE_TTL));
					} else {
						textMesh.text = "--";
					}
					textMesh.Commit();
				});
			} 
			
			
			else if (rankType == RankType.LeaderBoard) {
				DallenexClientAPI.instance.HandleRequest<LeaderboardRankRequest, LeaderboardRankRequestResult>(new LeaderboardRankRequest(), (LeaderboardRankRequest request, LeaderboardRankRequestResult result, RequestState state) => {
					if(!isAlive) return;
					
					StopCoroutine("UpdateText");
					if(state.result == RequestState.Result.SUCCESS && result.rank != 0) {
						textMesh.text = result.rank.ThousandSeperate();
						DefaultedPlayerPrefInt data = new DefaultedPlayerPrefInt("cachedRankData"+this.rankType, result.rank);
						data.current = result.rank;
						
						cache.Set(this.rankType.ToString(), new TTLData<DefaultedPlayerPrefInt>(data, CACHE_TTL));
					} else {
						textMesh.text = "--";
					}
					textMesh.Commit();
				});
			} 
			
			
			else if (rankType == RankType.LeaderBoardFriends && FacebookWrapper.IsLoggedIn() && !string.IsNullOrEmpty(DallenexClientAPI.instance.userManager.localUser.facebookID)) {
				List<string> friendList = new List<string>();
				
				foreach(FacebookWrapper.Friend friend in FacebookWrapper.friends) {
					friendList.Add(friend.id);
				}

				DallenexClientAPI.instance.HandleRequest<FacebookLeaderboardRankRequest, FacebookLeaderboardRankRequestResult>(new FacebookLeaderboardRankRequest(friendList), (FacebookLeaderboardRankRequest request, FacebookLeaderboardRankRequestResult result, RequestState state) => {
					if(!isAlive) return;
					
					StopCoroutine("UpdateText");
					if(state.result == RequestState.Result.SUCCESS && result.rank != 0) {
						textMesh.text = result.rank.ThousandSeperate();
						DefaultedPlayerPrefInt data = new DefaultedPlayerPrefInt("cachedRankData"+this.rankType, result.rank);
						data.current = result.rank;
						
						cache.Set(this.rankType.ToString(), new TTLData<DefaultedPlayerPrefInt>(data, CACHE_TTL));
					} else {
						textMesh.text = "--";
					}
					textMesh.Commit();
				});
			}
			else {
				// Covers the friend types with no Facebook session: the placeholder just started
				// is stopped before "--" is shown.
				StopCoroutine("UpdateText");
				textMesh.text = "--";
				textMesh.Commit();
			}
		}
	}
	
	/// <summary>
	/// Placeholder animation: starts with "." and each second cycles by length, 1 gives "..", 2
	/// gives "...", anything else gives ".", until a request callback stops it.
	/// </summary>
	IEnumerator UpdateText() {
		textMesh.text = ".";
		textMesh.Commit();
		while(true) {
			yield return new WaitForSeconds(1.0f);
			textMesh.text = textMesh.text.Length == 1 ? ".." : (textMesh.text.Length == 2 ? "..." : ".");
			textMesh.Commit();
		}
	}
}
