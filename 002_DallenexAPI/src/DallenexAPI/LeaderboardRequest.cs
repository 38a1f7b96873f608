/*
 * Sends leaderboard.page with board, page and pageSize fields. The public constructor fixes the
 * board to world, and the protected one lets subclasses choose it.
 */
namespace DallenexAPI {
	/// <summary>
	/// One page (zero-based) of a board's scores, best first.
	/// </summary>
	public class LeaderboardRequest : Request<LeaderboardRequest, LeaderboardRequestResult> {
		protected string board;
		protected int page;
		protected int pageSize;

		public LeaderboardRequest(int page, int pageSize) {
			board = "world";
			this.page = page;
			this.pageSize = pageSize;
		}

		protected LeaderboardRequest(string board, int page, int pageSize) {
			this.board = board;
			this.page = page;
			this.pageSize = pageSize;
		}

		public override string GetCommand() {
			return "leaderboard.page";
		}

		public override void Populate(AuthWWWForm form) {
			form.Add("board", board);
			// Page 2 with pageSize 10 asks for the 21st to 30th scores.
			form.Add("page", page);
			form.Add("pageSize", pageSize);
		}
	}
}
