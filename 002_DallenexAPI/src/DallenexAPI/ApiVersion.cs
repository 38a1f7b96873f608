/*
 * Holds a pair of major and minor API version numbers.
 */
namespace DallenexAPI {
	public class ApiVersion {
		public int major;
		public int minor;

		public ApiVersion(int major, int minor) {
			this.major = major;
			this.minor = minor;
		}
	}
}
