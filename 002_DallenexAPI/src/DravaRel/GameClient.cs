/*
 * Keeps the logged-in session for a game server and sends ClientRequest objects to it. Send builds
 * an AuthWWW for the request's command and signs it with the stored user id and key. On reply it
 * runs ProcessResult, then the request's own OnResult, then the caller's callback. ProcessResult
 * updates the clock offset, user key, user id and user object, and raises login, logout, offline
 * and out-of-date events. UserID and UserKey live in PlayerPrefs, so a session persists across
 * runs.
 */
using System;
using UnityEngine;
using DravaRel;
using DravaRel.Requests;
using System.Security.Cryptography;

namespace DravaRel {
	public class GameClient<T> where T : GameClientUser, new() {
		
		public event Action OnLogin;
		public event Action OnLogout;
		
		public event Action<string> OnServerOffline;
		public event Action<string> OnClientOutOfDate;
		public event Action<AuthWWW.Result> OnRequestComplete;
		
		#region Error Codes
		const int ErrorCodeOffline = 999;
		const int ErrorCodeNoConnection = 999;
		const int ErrorCodeBanned = 998;
		const int ErrorCodeOutOfDate = 997;
		const int ErrorCodeNoSuchUser = 996;
		#endregion
		
		public string UserID {
			get { return PlayerPrefs.GetString("GameClient_username", String.Empty); }
			private set { PlayerPrefs.SetString("GameClient_username", value); }
		}
		
		private string UserKey {
			get { return PlayerPrefs.GetString("GameClient_userKey", String.Empty); }
			set { PlayerPrefs.SetString("GameClient_userKey", value); }
		}
		
		public bool isLoggedIn {
			get { return !String.IsNullOrEmpty(UserID); }
		}
		
		private T _User;
		public T User { get { return _User; } }
		
		/// <summary>
		/// Counts processed replies; 0 means none yet, so the next successful reply raises the
		/// login event. Offline and out-of-date errors set it to -1, so the increment at the end of
		/// ProcessResult brings it back to 0.
		/// </summary>
		public int requestCount { get; private set; }
		/// <summary>
		/// Id of the next command; each Send stamps the current value and then increments it.
		/// </summary>
		private int cmdId { get; set; }
		public MongoDate serverAdjustedUTC { 
			get { return NTPDate.Now; }
		}
		
		/// <summary>
		/// Negative once date has passed by server-adjusted time.
		/// </summary>
		public float SecondsUntil(MongoDate date) {
			return (float)(date - serverAdjustedUTC).sec;
		}

		
		public string serverAddress { get; private set; }
		
		public GameClient(string serverAddress) {
			this.serverAddress = serverAddress;
			_User = new T();
		}
		
		void RaiseLoginEvent() {
			if(OnLogin != null) OnLogin();
		}
		
		void RaiseLogoutEvent() {
			if(OnLogout != null) OnLogout();
		}
		
		void RaiseOfflineEvent(string reason) {
			if(OnServerOffline != null) OnServerOffline(reason);
		}
		
		void RaiseOutdatedEvent(string message) {
			if(OnClientOutOfDate != null) OnClientOutOfDate(message);
		}
		
		void RaiseOnRequestComplete(AuthWWW.Result result) {
			if(OnRequestComplete != null) OnRequestComplete(result);
		}
		
		public void RegisterPushToken(string token) {
			
			Send(new DravaRel.Requests.PushTokenRequest(token));
		}
		
		/// <summary>
		/// Hook called with the fully built request just before it is sent; empty here, for
		/// subclasses.
		/// </summary>
		protected virtual void Send(AuthWWW www) {
			
		}
		
		public void Send<U>(U request) where U: ClientRequest {
			Send(request, null);
		}
		
		public void Send<U>(U request, Action<U, AuthWWW.Result> onComplete) where U: ClientRequest {
			
			// The URL is serverAddress followed by the command and a slash, e.g.
			// serverAddress+"common.user.logout/".
			AuthWWW www = new AuthWWW(serverAddress+request.GetCommand()+"/", GameSettings.instance.buildSettings.projectKey);
			
			request.Populate(www.form);
			www.form.Add("cmd", request.GetCommand());
			www.form.Add("cmdId", cmdId++);
			
			if(!String.IsNullOrEmpty(UserID)) {
				www.form.Add("userId", UserID);
				// Signs the request without sending UserKey itself: the MD5 extension is applied
				// to UserKey+UserID+command, so each command gets its own signature.
				www.form.Add("userKey", (UserKey+UserID+request.GetCommand()).MD5());
			}
			
			Send(www);
			
			// Taken just before sending so that NTPDate.Refresh can relate it to the serverTime in
			// the reply.
			MongoDate requestStartTime = MongoDate.NowUTC;
			
			www.Send((AuthWWW.Result result) => {
				
				// Client state is updated first, so the request's OnResult and onComplete already
				// see the new user and session.
				OnRequestResult(result, requestStartTime);
				request.OnResult(result);
				
				if(onComplete != null) onComplete(request, result);
			});
		}
		
		void OnRequestResult(AuthWWW.Result result, MongoDate requestStartTime) {
			Debug.LogWarning(result);
			
			// Replies without JSON, or with an error that is not controlled, skip ProcessResult
			// entirely, so no counters or events change.
			if(result.json != null) {
				if((result.error == null) || result.error.IsControlledError()) {
					
					ProcessResult(result, requestStartTime);
				}
			}
		}
		
		public void Logout() {
			// Sent before the credentials are cleared, so the logout command still carries userId
			// and userKey.
			Send(new DravaRel.Requests.LogoutRequest());
			
			UserID = String.Empty;
			UserKey = String.Empty;
			_User = new T();
			
			RaiseLogoutEvent();
		}
		
		protected virtual void ProcessResult(AuthWWW.Result result, MongoDate requestStartTime) {
			JSONWrapper json = result.json;
			
			string oldUserId = UserID;
			
			MongoDate serverTime = json.Get<MongoDate>("serverTime");
			if(serverTime != null) {
				NTPDate.Refresh(requestStartTime, serverTime);
			}
			
			// Keeps the current key when the reply has none.
			UserKey = json.GetString("userKey", UserKey);
			// A reply without cmdId passes. One whose cmdId is above the counter, such as a reply
			// to a command sent before cmdId was reset to 0, only updates the clock, key, save and
			// count.
			if(json.GetInt("cmdId", cmdId) <= cmdId) {

				AuthWWW.ErrorResponse error = result.error;

				if((error != null) && ((error.code == ErrorCodeOffline) || (error.code == ErrorCodeOutOfDate))) {
					
					requestCount = -1;
					if(error.code == ErrorCodeOffline) RaiseOfflineEvent(error.desc);
					else if (error.code == ErrorCodeOutOfDate) RaiseOutdatedEvent(error.desc);
					
				} else if ((error != null) && error.code == ErrorCodeNoSuchUser) {
					//Log out here
					Logout();
				} else if (error == null) {
				
					
					// An id from the reply is accepted only when no user is stored, so a logged-in
					// id is never replaced here.
					if(!isLoggedIn) UserID = json.GetString("userId", UserID);	
					if(json.Get<T>("user", ref _User)) {}
					
					// Fires on the first reply or when the id has changed. An empty id means
					// logged out, so cmdId restarts at 0; otherwise a login is announced.
					if(UserID != oldUserId || requestCount == 0) {
						if(String.IsNullOrEmpty(UserID)) {
							if(!String.IsNullOrEmpty(oldUserId)) RaiseLogoutEvent();
							cmdId = 0;
						} else {
							RaiseLoginEvent();
						}
					}
				}
				RaiseOnRequestComplete(result);
			}
			
			// Persists the UserID and UserKey written above.
			PlayerPrefs.Save();
			
			requestCount++;
		}
	}
}
