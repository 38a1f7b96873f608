/*
 * Reads the pvpList array of an answer into PvP matches.
 */
using System.Collections.Generic;

namespace DallenexAPI {
	public class PvPRequestResult : IRequestResult {
		public List<PvP> pvpList = new List<PvP>();

		public void ParseJSON(JSONWrapper json) {
			json.Get("pvpList", ref pvpList);
		}
	}
}
