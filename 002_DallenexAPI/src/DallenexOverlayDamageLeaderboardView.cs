/// <summary>
/// Shows the damage leaderboard page, reusing a cached result when one exists and otherwise
/// requesting that page from the client.
/// </summary>
public class DallenexOverlayDamageLeaderboardView : DallenexOverlayLeaderboardView
{
	protected override void MakeRequest()
	{
		// The cache key is the object name plus the zero-based page, so page 1 looks up "name0".
		TTLData<DallenexAPI.LeaderboardRequestResult> cacheEntry = cache.Get(base.gameObject.name + (pagination.GetCurrentPage() - 1).ToString());
		if (cacheEntry != null)
		{
			Load(cacheEntry.data);
		}
		else
		{
			client.HandleRequest<DallenexAPI.LeaderboardRequest, DallenexAPI.LeaderboardRequestResult>(new DallenexAPI.MonkeyDamageLeaderboardRequest(pagination.GetCurrentPage() - 1, PAGE_SIZE), HandleLeaderboardRequest);
		}
	}
}
