using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A signed POST of a form to a server command. The answer is a JSON object; an "error" member
/// ({"code", "desc"}) in it is an error the server controls. No answer, or one that is not JSON, is
/// an error with ErrorCodeNoConnection and no json.
/// </summary>
public class AuthWWW
{
	public const int ErrorCodeNoConnection = 999;

	public class Result
	{
		public JSONWrapper json;
		public ErrorResponse error;

		public override string ToString()
		{
			return error != null ? "AuthWWW error " + error.code + ": " + error.desc : "AuthWWW " + json;
		}
	}

	public class ErrorResponse
	{
		public int code;
		public string desc;
		private bool fromServer;

		public ErrorResponse(int code, string desc, bool fromServer)
		{
			this.code = code;
			this.desc = desc;
			this.fromServer = fromServer;
		}

		/// <summary>True when the server answered with this error, false when no answer came.</summary>
		public bool IsControlledError()
		{
			return fromServer;
		}
	}

	/// <summary>Runs the requests' coroutines across scene loads.</summary>
	private class Runner : MonoBehaviour {}

	private static Runner runner;

	public AuthWWWForm form = new AuthWWWForm();
	private readonly string url;
	private readonly string projectKey;

	public AuthWWW(string url, string projectKey)
	{
		this.url = url;
		this.projectKey = projectKey;
	}

	public void Send(Action<Result> onComplete)
	{
		if (runner == null)
		{
			GameObject go = new GameObject("AuthWWW");
			UnityEngine.Object.DontDestroyOnLoad(go);
			runner = go.AddComponent<Runner>();
		}
		runner.StartCoroutine(DoSend(onComplete));
	}

	IEnumerator DoSend(Action<Result> onComplete)
	{
		Dictionary<string, string> headers = new Dictionary<string, string>();
		headers["Content-Type"] = "application/x-www-form-urlencoded";
		headers["X-Project-Key"] = projectKey;
		WWW www = new WWW(url, form.GetData(), headers);
		yield return www;

		Result result = new Result();
		JSONWrapper json = new JSONWrapper(www.text);
		if (json.IsValid())
		{
			result.json = json;
			JSONWrapper error = null;
			if (json.Get("error", ref error))
			{
				result.error = new ErrorResponse(error.GetInt("code", 0), error.GetString("desc", String.Empty), true);
			}
		}
		if (result.json == null)
		{
			result.error = new ErrorResponse(ErrorCodeNoConnection, www.error ?? "No Connection", false);
		}
		if (onComplete != null) onComplete(result);
	}
}
