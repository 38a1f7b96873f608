/*
 * Shows the player's monkey-damage leaderboard rank in the attached text mesh. Start first checks
 * a static TTL cache shared by every instance and shows a cached rank if one is there. Otherwise
 * it animates dots while a Dallenex request runs. The callback stops the dots and shows either the
 * rank or "--", and it caches a successful nonzero rank for CACHE_TTL seconds.
 */
using DallenexAPI;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(tk2dTextMesh))]
public class DamageRankDisplay : MonoBehaviour
{

	/// <summary>
	/// The request callback can arrive after this object is disabled. This flag makes it return
	/// without touching the text or the coroutine.
	/// </summary>
	private bool isAlive = true;

	private const double CACHE_TTL = 200;  // Seconds
	private static TTLCollection<DefaultedPlayerPrefInt> cache = new TTLCollection<DefaultedPlayerPrefInt>(true);

	public tk2dTextMesh textMesh {
		get
		{
			// The mesh is looked up on every access. RequireComponent ensures it is present.
			return gameObject.GetComponent<tk2dTextMesh>();
		}
	}

	private void OnEnable() {
		this.isAlive = true;
	}

	private void OnDisable() {
		this.isAlive = false;
	}

	private void Start() {
		TTLData<DefaultedPlayerPrefInt> cachedData = cache.Get("MonkeyDamage");
		if (cachedData != null) {
			this.textMesh.text = cachedData.data.current.ThousandSeperate();
			this.textMesh.Commit();
			return;
		}

		// The coroutine is started by name so that the string overload of StopCoroutine in the
		// callback can stop it.
		base.StartCoroutine("UpdateText");

		// Query Dallenex for our monkey damage rank
		DallenexClientAPI.instance.HandleRequest<MonkeyDamageLeaderboardRankRequest, LeaderboardRankRequestResult>(new MonkeyDamageLeaderboardRankRequest(), delegate (MonkeyDamageLeaderboardRankRequest request, LeaderboardRankRequestResult result, RequestState state) {
			if (!this.isAlive)
				return;

			// Stop the UpdateText Coroutine
			base.StopCoroutine("UpdateText");

			Debug.Log("state.result:"+state.result);
			// A rank of 0 is treated as no result: it shows "--" and is not cached.
			if (state.result == RequestState.Result.SUCCESS && result.rank != 0) {
				this.textMesh.text = result.rank.ThousandSeperate();

				// Cache the monkey damage rank
				DefaultedPlayerPrefInt playerpref = new DefaultedPlayerPrefInt("cachedRankDataMonkeyDamage", result.rank);
				playerpref.current = result.rank;
				cache.Set("MonkeyDamage", new TTLData<DefaultedPlayerPrefInt>(playerpref, DamageRankDisplay.CACHE_TTL));
			} else {
				this.textMesh.text = "--";
			}

			this.textMesh.Commit();
		});
	}

	private IEnumerator UpdateText() {
		this.textMesh.text = ".";
		this.textMesh.Commit();

		while (true) {
			yield return new WaitForSeconds(1);

			// The text cycles by length each second: "." to ".." to "..." and back to ".".
			this.textMesh.text = this.textMesh.text.Length == 1 ? ".." : this.textMesh.text.Length == 2 ? "..." : ".";
			this.textMesh.Commit();
		}
	}
}
