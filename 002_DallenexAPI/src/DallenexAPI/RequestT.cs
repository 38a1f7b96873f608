namespace DallenexAPI {
	/// <summary>
	/// A request that names its result type, so HandleRequest can infer it from the request.
	/// </summary>
	public abstract class Request<TRequest, TResult> : Request where TRequest : Request where TResult : IRequestResult, new() {
	}
}
