/*
 * The result of facebook.sync; ParseJSON reads nothing from the answer.
 */
namespace DallenexAPI {
	public class FacebookSyncRequestResult : IRequestResult {
		public void ParseJSON(JSONWrapper json) {
		}
	}
}
