namespace DallenexAPI {
	/// <summary>
	/// The logged-in user and the session the client sends with later requests, as a login or a
	/// registration answers.
	/// </summary>
	public class LoginRequestResult : IRequestResult {
		public JSONWrapper user;
		public string session;

		public void ParseJSON(JSONWrapper json) {
			json.Get("user", ref user);
			session = json.GetString("session", session);
		}
	}
}
