/*
 * A result type that reads nothing from its answer.
 */
namespace DallenexAPI {
	public class SyncUserRequestResult : IRequestResult {
		public void ParseJSON(JSONWrapper json) {
		}
	}
}
