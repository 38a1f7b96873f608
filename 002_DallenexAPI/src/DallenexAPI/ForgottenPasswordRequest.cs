/*
 * Sends user.forgottenPassword with the email as its only field; its result reads nothing from the
 * answer.
 */
namespace DallenexAPI {
	public class ForgottenPasswordRequest : Request<ForgottenPasswordRequest, ForgottenPasswordRequestResult> {
		protected string email;

		public ForgottenPasswordRequest(string email) {
			this.email = email;
		}

		public override string GetCommand() {
			return "user.forgottenPassword";
		}

		public override void Populate(AuthWWWForm form) {
			form.Add("email", email);
		}
	}
}
