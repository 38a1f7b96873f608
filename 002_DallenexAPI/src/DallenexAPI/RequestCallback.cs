/*
 * A callback that receives a request, its result and its RequestState.
 */
namespace DallenexAPI {
	public delegate void RequestCallback<TRequest, TResult>(TRequest request, TResult result, RequestState state);
}
