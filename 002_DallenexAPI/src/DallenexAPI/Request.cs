namespace DallenexAPI {
	/// <summary>
	/// A command of the Dallenex service: its name and the form fields it sends.
	/// </summary>
	public abstract class Request {
		public abstract string GetCommand();

		public virtual void Populate(AuthWWWForm form) {}
	}
}
