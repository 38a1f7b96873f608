using System;
using System.Collections.Generic;
using System.Diagnostics;

using UnityEngine;
using Debug = UnityEngine.Debug;

/// <summary>
/// wrapper for UnityEngine.Debug, with support for "vararg" style statements
/// </summary>
public static class GeekLog {
	public class LogItem {
		public readonly Type type;
		public readonly string message;
		public readonly bool isWarning;
		/// <summary>
		/// Set when the item is constructed, in local time.
		/// </summary>
		public readonly DateTime timeStamp = DateTime.Now;
		public readonly string stackTrace;
		public bool displayStackTrace = false;

		public LogItem(Type type, string message, bool isWarning, string stackTrace) {
			this.type = type;
			this.message = message;
			this.isWarning = isWarning;
			this.stackTrace = stackTrace;
		}
	}

	/// <summary>
	/// Types passed to Hide are suppressed by Log&lt;T&gt;(string) only.
	/// </summary>
	static readonly List<Type> hide = new List<Type>();
	static readonly List<Type> focus = new List<Type>();

	/// <summary>
	/// History grows without bound for the whole session, since nothing trims or clears it.
	/// </summary>
	public static readonly List<LogItem> history = new List<LogItem>();

	/// <summary>
	/// Because of this attribute, calls to AddHistory are removed entirely outside the editor.
	/// </summary>
	[Conditional("UNITY_EDITOR")]
	static void AddHistory(LogItem item) {
		history.Add(item);
	}

	/// <summary>
	/// hides all logs from the given type
	/// </summary>
	/// <param name="type">log source</param>
	[Conditional("UNITY_EDITOR"), Conditional("DEVELOPMENT_BUILD")]
	public static void Hide(Type type) {
		// The Contains check keeps each type at most once; nothing here removes a type again.
		if(!hide.Contains(type)) hide.Add(type);
	}
	/// <summary>
	/// focus on logs from the given type, and ignore all else
	/// </summary>
	/// <param name="type">log source</param>
	[Conditional("UNITY_EDITOR"), Conditional("DEVELOPMENT_BUILD")]
	public static void Focus(Type type) {
		if(!focus.Contains(type)) focus.Add(type);
	}

	[Conditional("UNITY_EDITOR"), Conditional("DEVELOPMENT_BUILD")]
	public static void Assert(bool condition) {
		// A failed check logs an error and returns; execution continues and nothing is thrown.
		if(!condition) Debug.LogError("Assert Failed");
	}

	#region Log
	/// <summary>
	/// outputs to the shared log of type T
	/// </summary>
	/// <typeparam name="T">output source</typeparam>
	/// <param name="obj">message to log</param>
	[Conditional("UNITY_EDITOR"), Conditional("DEVELOPMENT_BUILD")]
	public static void Log<T>(object obj) {
	}
	[Conditional("UNITY_EDITOR"), Conditional("DEVELOPMENT_BUILD")]
	public static void Log<T>(string message) {
		// Hide is checked first, so a type that is both hidden and focused is never printed.
		if(hide.Contains(typeof(T))) return;
		// An empty focus list means no filter; once any type is focused, every other type is
		// dropped.
		if(focus.Count > 0 && !focus.Contains(typeof(T))) return;

		Debug.Log(typeof(T) + ": " + message);
	}
	[Conditional("UNITY_EDITOR"), Conditional("DEVELOPMENT_BUILD")]
	public static void Log<T>(string message, object param1) {
	}
	[Conditional("DEVELOPMENT_BUILD"), Conditional("UNITY_EDITOR")]
	public static void Log<T>(string message, object param1, object param2) {
	}
	[Conditional("UNITY_EDITOR"), Conditional("DEVELOPMENT_BUILD")]
	public static void Log<T>(string message, object param1, object param2, object param3) {
	}
	[Conditional("UNITY_EDITOR"), Conditional("DEVELOPMENT_BUILD")]
	public static void Log<T>(string message, object[] param) {
	}
	#endregion

	#region LogWarning
	/// <summary>
	/// outputs to the shared log of type T
	/// </summary>
	/// <typeparam name="T">output source</typeparam>
	/// <param name="obj">message to log</param>
	[Conditional("UNITY_EDITOR"), Conditional("DEVELOPMENT_BUILD")]
	public static void LogWarning<T>(object obj) {
	}
	[Conditional("DEVELOPMENT_BUILD"), Conditional("UNITY_EDITOR")]
	public static void LogWarning<T>(string message) {
		// Warnings are recorded in history before Hide and Focus are consulted, and they are never
		// filtered, so muting a type affects only Log.
		history.Add(new LogItem(typeof(T), message, true, StackTraceUtility.ExtractStackTrace()));
		Debug.LogWarning(typeof(T) + ": " + message);
	}
	[Conditional("UNITY_EDITOR"), Conditional("DEVELOPMENT_BUILD")]
	public static void LogWarning<T>(string message, object param1) {
	}
	[Conditional("UNITY_EDITOR"), Conditional("DEVELOPMENT_BUILD")]
	public static void LogWarning<T>(string message, object param1, object param2) {
	}
	[Conditional("UNITY_EDITOR"), Conditional("DEVELOPMENT_BUILD")]
	public static void LogWarning<T>(string message, object param1, object param2, object param3) {
	}
	[Conditional("UNITY_EDITOR"), Conditional("DEVELOPMENT_BUILD")]
	public static void LogWarning<T>(string message, object[] param) {
	}
	#endregion
}
