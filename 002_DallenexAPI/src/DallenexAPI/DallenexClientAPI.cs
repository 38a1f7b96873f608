using System;
using UnityEngine;

namespace DallenexAPI {
	/// <summary>
	/// The client of the Dallenex service. Each request is a POST to serverURL + its command, with
	/// the session of the logged-in user; the answer is JSON, with an "error" ({"code", "desc"}) when
	/// the request failed. The session is kept in PlayerPrefs, so a later start is still logged in.
	/// </summary>
	public class DallenexClientAPI {
		public enum LoginChangeState {
			LOGIN,
			REGISTERED,
			LOGGED_IN,
			LOGGED_OUT
		}

		public enum LoginType {
			LOGIN,
			REGISTER
		}

		public delegate void UserLoginStateChange(LoginChangeState change, User user);
		public delegate void UserLoginEvent(LoginType type, User user);

		public static event Action OnClientInit;
		public static event UserLoginStateChange OnUserLoginStateChange;
		public static event UserLoginEvent OnUserLoginEvent;

		const string SessionKey = "DallenexSession";

		/// <summary>The service's address: DALLENEX_URL, else the backend on this machine.</summary>
		public static string serverURL = Environment.GetEnvironmentVariable("DALLENEX_URL")
			?? "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("BACKEND_PORT") ?? "8642") + "/dallenex/";

		public static DallenexClientAPI instance { get; private set; }

		public ApiVersion clientApiVersion { get; private set; }
		public ApiVersion serverApiVersion { get; private set; }
		public UserManager userManager { get; private set; }
		public bool isOnline { get; private set; }

		public bool isLoggedIn {
			get { return userManager.localUser != null; }
		}

		private readonly string authId;
		private readonly IUserProvider userProvider;
		private string session;

		DallenexClientAPI(int clientApiMajor, int clientApiMinor, string authId, IUserProvider userProvider) {
			clientApiVersion = new ApiVersion(clientApiMajor, clientApiMinor);
			serverApiVersion = new ApiVersion(0, 0);
			userManager = new UserManager();
			this.authId = authId;
			this.userProvider = userProvider;
			session = PlayerPrefs.GetString(SessionKey, String.Empty);
		}

		/// <summary>
		/// Asks the server for its API version and the user of the kept session, then raises
		/// OnClientInit, also when the server does not answer.
		/// </summary>
		public static void Init(int clientApiMajor, int clientApiMinor, string authId, IUserProvider userProvider) {
			instance = new DallenexClientAPI(clientApiMajor, clientApiMinor, authId, userProvider);
			instance.Post("client.init", form => {}, (json, state) => {
				JSONWrapper version = null;
				if (json != null && json.Get("apiVersion", ref version)) {
					instance.serverApiVersion = new ApiVersion(version.GetInt("major", 0), version.GetInt("minor", 0));
				}
				JSONWrapper user = null;
				if (state.result == RequestState.Result.SUCCESS && json.Get("user", ref user)) {
					instance.SetUser(user);
					RaiseStateChange(LoginChangeState.LOGGED_IN, instance.userManager.localUser);
				}
				if (OnClientInit != null) OnClientInit();
			});
		}

		public void HandleRequest<TRequest, TResult>(TRequest request, RequestCallback<TRequest, TResult> callback) where TRequest : Request where TResult : IRequestResult, new() {
			Post(request.GetCommand(), request.Populate, (json, state) => {
				TResult result = new TResult();
				if (state.result == RequestState.Result.SUCCESS) {
					result.ParseJSON(json);
					LogInFrom(json, request is RegisterRequest ? LoginType.REGISTER : LoginType.LOGIN);
				}
				if (callback != null) callback(request, result, state);
			});
		}

		public void HandleRequest<TRequest, TResult>(Request<TRequest, TResult> request, RequestCallback<TRequest, TResult> callback) where TRequest : Request where TResult : IRequestResult, new() {
			HandleRequest<TRequest, TResult>((TRequest)(Request)request, callback);
		}

		public void Login(string username, string password, RequestCallback<LoginRequest, LoginRequestResult> callback) {
			HandleRequest(new LoginRequest(username, password), callback);
		}

		public void Register(string username, string password, string email, bool optIn, int age, RequestCallback<RegisterRequest, LoginRequestResult> callback) {
			HandleRequest(new RegisterRequest(username, password, email, optIn, age), callback);
		}

		public void Logout() {
			Post("user.logout", form => {}, (json, state) => {});
			session = String.Empty;
			PlayerPrefs.DeleteKey(SessionKey);
			User user = userManager.localUser;
			userManager.localUser = null;
			RaiseStateChange(LoginChangeState.LOGGED_OUT, user);
		}

		/// <summary>A login or register answer carries the new session and its user.</summary>
		void LogInFrom(JSONWrapper json, LoginType type) {
			JSONWrapper user = null;
			string newSession = json.GetString("session", String.Empty);
			if (newSession == String.Empty || !json.Get("user", ref user)) return;

			session = newSession;
			PlayerPrefs.SetString(SessionKey, session);
			SetUser(user);
			if (OnUserLoginEvent != null) OnUserLoginEvent(type, userManager.localUser);
			RaiseStateChange(type == LoginType.REGISTER ? LoginChangeState.REGISTERED : LoginChangeState.LOGIN, userManager.localUser);
			RaiseStateChange(LoginChangeState.LOGGED_IN, userManager.localUser);
		}

		/// <summary>The user is set before it reads its data, so it reads as logged in.</summary>
		void SetUser(JSONWrapper json) {
			User user = userProvider.CreateUser();
			userManager.localUser = user;
			user.PopulateFromJSON(json);
		}

		static void RaiseStateChange(LoginChangeState change, User user) {
			if (OnUserLoginStateChange != null) OnUserLoginStateChange(change, user);
		}

		void Post(string command, Action<AuthWWWForm> populate, Action<JSONWrapper, RequestState> done) {
			AuthWWW www = new AuthWWW(serverURL + command, authId);
			populate(www.form);
			if (session != String.Empty) www.form.Add("session", session);
			www.Send(result => {
				isOnline = result.json != null;
				RequestState state = new RequestState();
				if (result.error == null) {
					state.result = RequestState.Result.SUCCESS;
				} else {
					state.result = RequestState.Result.FAIL;
					state.error = new RequestError { code = result.error.code, description = isOnline ? result.error.desc : "No Connection" };
				}
				done(result.json, state);
			});
		}
	}
}
