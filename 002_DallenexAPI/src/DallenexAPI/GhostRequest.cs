namespace DallenexAPI {
	/// <summary>
	/// Up to count other players whose rating is within range of rating.
	/// </summary>
	public class GhostRequest : Request<GhostRequest, GhostRequestResult> {
		protected int count;
		protected int rating;
		protected int range;

		public GhostRequest(int count, int rating, int range) {
			this.count = count;
			this.rating = rating;
			this.range = range;
		}

		public override string GetCommand() {
			return "ghost.list";
		}

		public override void Populate(AuthWWWForm form) {
			form.Add("count", count);
			form.Add("rating", rating);
			form.Add("range", range);
		}
	}
}
