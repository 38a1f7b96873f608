/*
 * Parses the answer to facebook.connections. The connections array becomes a list of Connection
 * entries, each filled from JSON with a Facebook id and the user id it belongs to.
 */
using System.Collections.Generic;

namespace DallenexAPI {
	public class FacebookConnectionsRequestResult : IRequestResult {
		/// <summary>A Facebook id that belongs to a user.</summary>
		public class Connection : IJSONEntity {
			public string facebookID;
			public int userID;

			public void PopulateFromJSON(JSONWrapper json) {
				facebookID = json.GetString("facebookID", facebookID);
				userID = json.GetInt("userID", userID);
			}
		}

		public List<Connection> connections = new List<Connection>();

		public void ParseJSON(JSONWrapper json) {
			json.Get("connections", ref connections);
		}
	}
}
