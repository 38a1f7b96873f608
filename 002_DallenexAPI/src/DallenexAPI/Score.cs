/*
 * One leaderboard entry parsed from JSON: the rank, the score and the user it belongs to.
 */
namespace DallenexAPI {
	public class Score : IJSONEntity {
		public User user;
		public int rank;
		public int score;

		public void PopulateFromJSON(JSONWrapper json) {
			rank = json.GetInt("rank", rank);
			score = json.GetInt("score", score);
			user = json.Get<User>("user");
		}
	}
}
