/*
 * Sends user.register and reads the reply as LoginRequestResult, like a login. The parameterless
 * constructor leaves username null, so Populate adds no fields.
 */
namespace DallenexAPI {
	public class RegisterRequest : Request<RegisterRequest, LoginRequestResult> {
		protected string username;
		protected string password;
		protected string email;
		protected bool optIn;
		protected int age;

		public RegisterRequest() {
		}

		public RegisterRequest(string username, string password, string email, bool optIn, int age) {
			this.username = username;
			this.password = password;
			this.email = email;
			this.optIn = optIn;
			this.age = age;
		}

		public override string GetCommand() {
			return "user.register";
		}

		public override void Populate(AuthWWWForm form) {
			// No details asks for a guest account.
			if (username == null) return;
			form.Add("username", username);
			form.Add("password", password);
			form.Add("email", email);
			// optIn is sent as the number 1 or 0.
			form.Add("optIn", optIn ? 1 : 0);
			form.Add("age", age);
		}
	}
}
