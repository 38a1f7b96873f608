/*
 * Builds a paged leaderboard request for the "bmdamage" leaderboard.
 */
namespace DallenexAPI
{
	public sealed class MonkeyDamageLeaderboardRequest : LeaderboardRequest
	{
		public MonkeyDamageLeaderboardRequest(int page, int pageSize)
			: base("bmdamage", page, pageSize)
		{
		}
	}
}
