namespace DallenexAPI {
	/// <summary>
	/// Uploads the local user's data; the server keeps it and ranks the user by it.
	/// </summary>
	public class SyncUserRequest : Request<SyncUserRequest, SyncUserRequestResult> {
		public SyncUserRequest() {
		}

		public override string GetCommand() {
			return "user.sync";
		}

		public override void Populate(AuthWWWForm form) {
			form.Add("data", DallenexClientAPI.instance.userManager.localUser.ConvertToJSON());
		}
	}
}
