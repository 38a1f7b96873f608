namespace DallenexAPI {
	/// <summary>
	/// A recorded player to play against.
	/// </summary>
	public class Ghost : IJSONEntity {
		public int id;
		public User user;

		public void PopulateFromJSON(JSONWrapper json) {
			id = json.GetInt("id", id);
			user = json.Get<User>("user");
		}
	}
}
