/*
 * An empty result for user.forgottenPassword; nothing is parsed.
 */
namespace DallenexAPI {
	public class ForgottenPasswordRequestResult : IRequestResult {
		public void ParseJSON(JSONWrapper json) {
		}
	}
}
