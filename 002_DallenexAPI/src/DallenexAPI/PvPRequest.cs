namespace DallenexAPI {
	/// <summary>
	/// The logged-in user's matches.
	/// </summary>
	public class PvPRequest : Request<PvPRequest, PvPRequestResult> {
		public PvPRequest() {
		}

		public override string GetCommand() {
			return "pvp.list";
		}
	}
}
