/*
 * Asks leaderboard.rank about the world board and sends the Facebook ids as one comma-joined
 * facebookIDs field. The reply is parsed into a single rank.
 */
using System;
using System.Collections.Generic;

namespace DallenexAPI {
	public class FacebookLeaderboardRankRequest : Request<FacebookLeaderboardRankRequest, FacebookLeaderboardRankRequestResult> {
		protected List<string> facebookIds;

		public FacebookLeaderboardRankRequest(List<string> facebookIds) {
			this.facebookIds = facebookIds;
		}

		public override string GetCommand() {
			return "leaderboard.rank";
		}

		public override void Populate(AuthWWWForm form) {
			form.Add("board", "world");
			form.Add("facebookIDs", String.Join(",", facebookIds.ToArray()));
		}
	}
}
