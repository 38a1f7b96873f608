/*
 * Reads the rank field of a leaderboard.rank answer.
 */
namespace DallenexAPI {
	public class FacebookLeaderboardRankRequestResult : IRequestResult {
		public int rank;

		public void ParseJSON(JSONWrapper json) {
			rank = json.GetInt("rank", rank);
		}
	}
}
