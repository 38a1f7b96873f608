/*
 * Contract that GameClient.Send uses to build, name and answer a command.
 */
namespace DravaRel {
	public abstract class ClientRequest {
		public abstract void Populate (AuthWWWForm form);
		public abstract void OnResult (AuthWWW.Result result);
		public abstract string GetCommand ();
	}
}
