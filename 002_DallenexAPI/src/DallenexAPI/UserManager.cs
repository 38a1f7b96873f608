namespace DallenexAPI {
	/// <summary>
	/// Holds the user the client is logged in as; null while logged out.
	/// </summary>
	public class UserManager {
		public User localUser { get; internal set; }
	}
}
