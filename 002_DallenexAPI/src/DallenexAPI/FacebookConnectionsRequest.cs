/*
 * Sends the facebook.connections command with the Facebook ids joined by commas into one
 * facebookIDs form field. The answer is parsed into FacebookConnectionsRequestResult.
 */
using System;
using System.Collections.Generic;

namespace DallenexAPI {
	/// <summary>
	/// Which of these Facebook ids belong to users.
	/// </summary>
	public class FacebookConnectionsRequest : Request<FacebookConnectionsRequest, FacebookConnectionsRequestResult> {
		protected List<string> facebookIds;

		public FacebookConnectionsRequest(List<string> facebookIds) {
			this.facebookIds = facebookIds;
		}

		public override string GetCommand() {
			return "facebook.connections";
		}

		public override void Populate(AuthWWWForm form) {
			// An empty id list sends an empty string.
			form.Add("facebookIDs", String.Join(",", facebookIds.ToArray()));
		}
	}
}
