/*
 * Sends facebook.sync with a Facebook id, its token, an email and a name, each as its own form
 * field. The matching result reads nothing from the reply.
 */
namespace DallenexAPI {
	/// <summary>
	/// Links a Facebook account to the logged-in user.
	/// </summary>
	public class FacebookSyncRequest : Request<FacebookSyncRequest, FacebookSyncRequestResult> {
		protected string facebookId;
		protected string facebookToken;
		protected string email;
		protected string name;

		public FacebookSyncRequest(string facebookId, string facebookToken, string email, string name) {
			this.facebookId = facebookId;
			this.facebookToken = facebookToken;
			this.email = email;
			this.name = name;
		}

		public override string GetCommand() {
			return "facebook.sync";
		}

		public override void Populate(AuthWWWForm form) {
			form.Add("facebookID", facebookId);
			form.Add("facebookToken", facebookToken);
			form.Add("email", email);
			form.Add("name", name);
		}
	}
}
