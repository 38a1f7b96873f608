/*
 * Holds a single integer exp value for a user.
 */
namespace DallenexAPI {
	public class UserProgress {
		public int exp;
	}
}
