/*
 * A match parsed from JSON. myGhost and theirGhost decide the sides by testing only ghost_a
 * against the logged-in user's id.
 */
namespace DallenexAPI {
	/// <summary>
	/// A match between two players; ghost_a or ghost_b is the local user.
	/// </summary>
	public class PvP : IJSONEntity {
		public int id;
		public Ghost ghost_a;
		public Ghost ghost_b;

		public Ghost myGhost {
			// If that test fails, including when nobody is logged in, ghost_b counts as mine and
			// ghost_a as theirs.
			get { return IsMine(ghost_a) ? ghost_a : ghost_b; }
		}

		public Ghost theirGhost {
			get { return IsMine(ghost_a) ? ghost_b : ghost_a; }
		}

		bool IsMine(Ghost ghost) {
			DallenexClientAPI client = DallenexClientAPI.instance;
			return ghost != null && ghost.user != null && client != null && client.isLoggedIn && ghost.user.id == client.userManager.localUser.id;
		}

		public void PopulateFromJSON(JSONWrapper json) {
			id = json.GetInt("id", id);
			ghost_a = json.Get<Ghost>("ghost_a");
			ghost_b = json.Get<Ghost>("ghost_b");
		}
	}
}
