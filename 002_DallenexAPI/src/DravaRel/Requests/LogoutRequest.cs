/*
 * Command with no form fields that GameClient.Logout sends before clearing the stored credentials;
 * its reply is ignored.
 */
namespace DravaRel.Requests {
	public class LogoutRequest : ClientRequest {
		public LogoutRequest() {}

		public override void Populate (AuthWWWForm form) {}

		public override void OnResult (AuthWWW.Result result) {}

		public override string GetCommand () {
			return "common.user.logout";
		}

	}
}
