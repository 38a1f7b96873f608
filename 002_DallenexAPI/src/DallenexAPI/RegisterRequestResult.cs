namespace DallenexAPI {
	public class RegisterRequestResult : IRequestResult {
		public JSONWrapper user;
		public string session;

		public void ParseJSON(JSONWrapper json) {
			json.Get("user", ref user);
			session = json.GetString("session", session);
		}
	}
}
