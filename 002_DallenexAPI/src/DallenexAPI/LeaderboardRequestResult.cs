/*
 * Reads a leaderboard.page answer: the page number, the total count of entries and that page's
 * scores.
 */
using System.Collections.Generic;

namespace DallenexAPI {
	public class LeaderboardRequestResult : IRequestResult {
		public int page;
		public int total;
		public List<Score> scores = new List<Score>();

		public void ParseJSON(JSONWrapper json) {
			page = json.GetInt("page", page);
			total = json.GetInt("total", total);
			json.Get("scores", ref scores);
		}
	}
}
