using System;

namespace DallenexAPI {
	/// <summary>
	/// Generic interface to parse the contents of a request into an object
	/// </summary>
	public interface IRequestResult {
		/// <summary>
		/// Fill the class with data contain in the JSON object
		/// </summary>
		/// <param name="json">JSON Object</param>
		void ParseJSON(JSONWrapper json);
	}
}
