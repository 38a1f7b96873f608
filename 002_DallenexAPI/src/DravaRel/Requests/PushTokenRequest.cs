/*
 * Command that sends a push token in the "token" field, used by GameClient.RegisterPushToken; its
 * reply is ignored.
 */
using System;

namespace DravaRel.Requests {
	
	public class PushTokenRequest : ClientRequest {
		
		private readonly string token = String.Empty;
		
		public PushTokenRequest(string token) {
			this.token = token;
		}

		public override void Populate (AuthWWWForm form) {
			form.Add("token", token);
		}

		public override void OnResult (AuthWWW.Result result) {}

		public override string GetCommand () {
			return "common.user.pushtoken";
		}

	}
}
