/*
 * Sends leaderboard.rank naming one board. The public constructor picks the world board, and
 * subclasses may name another board through the protected constructor.
 */
namespace DallenexAPI {
	/// <summary>
	/// The logged-in user's rank on a board.
	/// </summary>
	public class LeaderboardRankRequest : Request<LeaderboardRankRequest, LeaderboardRankRequestResult> {
		protected string board;

		public LeaderboardRankRequest() {
			board = "world";
		}

		protected LeaderboardRankRequest(string board) {
			this.board = board;
		}

		public override string GetCommand() {
			return "leaderboard.rank";
		}

		public override void Populate(AuthWWWForm form) {
			form.Add("board", board);
		}
	}
}
