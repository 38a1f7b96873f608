namespace DallenexAPI {
	/// <summary>
	/// How a request ended; error is set when result is FAIL.
	/// </summary>
	public class RequestState {
		public enum Result {
			SUCCESS,
			FAIL
		}

		public Result result;
		public RequestError error;
	}
}
