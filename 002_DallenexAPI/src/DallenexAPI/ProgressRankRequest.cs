namespace DallenexAPI {
	/// <summary>
	/// The rank that an amount of experience has among all users.
	/// </summary>
	public class ProgressRankRequest : Request<ProgressRankRequest, ProgressRankRequestResult> {
		protected int exp;

		public ProgressRankRequest(int exp) {
			this.exp = exp;
		}

		public override string GetCommand() {
			return "progress.rank";
		}

		public override void Populate(AuthWWWForm form) {
			form.Add("exp", exp);
		}
	}
}
