/*
 * Sends user.login with username and password as form fields. The reply is parsed into
 * LoginRequestResult, the same type that registration uses.
 */
namespace DallenexAPI {
	public class LoginRequest : Request<LoginRequest, LoginRequestResult> {
		protected string username;
		protected string password;

		public LoginRequest(string username, string password) {
			this.username = username;
			this.password = password;
		}

		public override string GetCommand() {
			return "user.login";
		}

		public override void Populate(AuthWWWForm form) {
			form.Add("username", username);
			form.Add("password", password);
		}
	}
}
