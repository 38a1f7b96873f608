using System;

namespace DallenexAPI {
	/// <summary>
	/// A Dallenex user as the server sends it: id, username, Facebook id, guest flag and progress.
	/// </summary>
	public class User : IJSONEntity, IJSONEncodable {
		public int id;
		public string username;
		public string facebookID;
		public bool guest;
		public UserProgress progress = new UserProgress();

		public User() {}

		public bool isGuest() {
			return guest;
		}

		public string GetPresentableName() {
			return String.IsNullOrEmpty(username) ? "Player " + id : username;
		}

		public virtual void PopulateFromJSON(JSONWrapper json) {
			id = json.GetInt("id", id);
			username = json.GetString("username", username);
			facebookID = json.GetString("facebookID", facebookID);
			guest = json.GetBool("guest", guest);
			progress.exp = json.GetInt("exp", progress.exp);
		}

		/// <summary>The data a sync uploads: a game's user adds its own; the server keeps the rest.</summary>
		public virtual string ConvertToJSON() {
			return new JSONWrapper().ToString();
		}
	}
}
