/*
 * User record for GameClient, filled from the "user" object in server replies.
 */
namespace DravaRel {
	public class GameClientUser : IJSONEntity {
		public string _id { get; private set; }
		
		public string username { get; private set; }
		
		public string email { get; private set; }
		
		public bool contact { get; private set; }
		
		public MongoDate dateAdded { get; private set; }
		public MongoDate lastUpdate { get; private set; }		
		
		public string facebookId { get; private set; }
		
		public int consecutiveDays { get; private set; }
		
		public bool dailyReward { get; private set; }
		
		/// <summary>
		/// Missing keys keep the current string, bool and int values, so a partial user object only
		/// updates the fields it includes; dateAdded and lastUpdate are read without that fallback.
		/// The method is virtual so derived user types can read more fields.
		/// </summary>
		public virtual void PopulateFromJSON (JSONWrapper json) {
			_id = json.GetString("_id", _id);
			username = json.GetString("username", username);
			email = json.GetString("email", email);
			contact = json.GetBool("contact", contact);
			dateAdded = json.Get<MongoDate>("dateAdded");
			lastUpdate = json.Get<MongoDate>("lastUpdate");
			facebookId = json.GetString("facebookId", facebookId);
			consecutiveDays = json.GetInt("consecutiveDays", consecutiveDays);
			dailyReward = json.GetBool("dailyReward", dailyReward);
		}

	}
}
