/*
 * Asks leaderboard.page for page 0 of the world board, limited to the given Facebook ids, which
 * are sent comma-joined.
 */
using System;
using System.Collections.Generic;

namespace DallenexAPI {
	/// <summary>
	/// The world board among these Facebook friends and the user.
	/// </summary>
	public class FacebookLeaderboardRequest : Request<FacebookLeaderboardRequest, FacebookLeaderboardRequestResult> {
		protected List<string> facebookIds;

		public FacebookLeaderboardRequest(List<string> facebookIds) {
			this.facebookIds = facebookIds;
		}

		public override string GetCommand() {
			return "leaderboard.page";
		}

		public override void Populate(AuthWWWForm form) {
			form.Add("board", "world");
			form.Add("page", 0);
			// One row per friend plus one for the user: 4 ids ask for 5 rows, so page 0 holds
			// everyone.
			form.Add("pageSize", facebookIds.Count + 1);
			form.Add("facebookIDs", String.Join(",", facebookIds.ToArray()));
		}
	}
}
