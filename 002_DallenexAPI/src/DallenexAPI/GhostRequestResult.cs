/*
 * Reads the ghosts array of an answer into a list of Ghost.
 */
using System.Collections.Generic;

namespace DallenexAPI {
	public class GhostRequestResult : IRequestResult {
		public List<Ghost> ghosts = new List<Ghost>();

		public void ParseJSON(JSONWrapper json) {
			json.Get("ghosts", ref ghosts);
		}
	}
}
