namespace DallenexAPI {
	/// <summary>
	/// An advert of the service and the action a tap on it runs.
	/// </summary>
	public class Advert {
		public RemoteAction action;
	}
}
