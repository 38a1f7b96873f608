/*
 * Reads the rank field of a progress rank answer.
 */
namespace DallenexAPI {
	public class ProgressRankRequestResult : IRequestResult {
		public int rank;

		public void ParseJSON(JSONWrapper json) {
			rank = json.GetInt("rank", rank);
		}
	}
}
