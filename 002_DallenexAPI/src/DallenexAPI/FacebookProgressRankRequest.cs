/*
 * Sends progress.rank with the exp value given at construction and the Facebook ids joined by
 * commas into facebookIDs. The reply is read as one rank number.
 */
using System;
using System.Collections.Generic;

namespace DallenexAPI {
	public class FacebookProgressRankRequest : Request<FacebookProgressRankRequest, FacebookProgressRankRequestResult> {
		protected List<string> facebookIds;
		protected int exp;

		public FacebookProgressRankRequest(List<string> facebookIds, int exp) {
			this.facebookIds = facebookIds;
			this.exp = exp;
		}

		public override string GetCommand() {
			return "progress.rank";
		}

		public override void Populate(AuthWWWForm form) {
			form.Add("exp", exp);
			form.Add("facebookIDs", String.Join(",", facebookIds.ToArray()));
		}
	}
}
