/*
 * An error carrying a numeric code and a description text.
 */
namespace DallenexAPI {
	public class RequestError {
		public int code;
		public string description;
	}
}
