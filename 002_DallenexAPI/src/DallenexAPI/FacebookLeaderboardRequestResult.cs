/*
 * Reads the scores array of a leaderboard.page answer into Score entries.
 */
using System.Collections.Generic;

namespace DallenexAPI {
	public class FacebookLeaderboardRequestResult : IRequestResult {
		public List<Score> scores = new List<Score>();

		public void ParseJSON(JSONWrapper json) {
			json.Get("scores", ref scores);
		}
	}
}
