/*
 * Builds a leaderboard rank request for the "bmdamagerank" leaderboard.
 */
namespace DallenexAPI
{
	public sealed class MonkeyDamageLeaderboardRankRequest : LeaderboardRankRequest
	{
		public MonkeyDamageLeaderboardRankRequest()
			: base("bmdamagerank")
		{
		}
	}
}
