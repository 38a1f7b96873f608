/*
 * One table keyed by GameMessageType, shared by Messenger and Messenger<T>, holds a combined
 * delegate per key. Posting calls that chain only when its type matches the poster's, so a plain
 * post skips listeners that take an argument.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Message bus keyed by GameMessageType: a posted message calls the listeners added for it.
/// Messenger takes messages with no argument, Messenger&lt;T&gt; those with one; they share the table.
/// </summary>
public static class Messenger
{
	internal static readonly Dictionary<GameMessageType, Delegate> eventTable = new Dictionary<GameMessageType, Delegate>();

	public static void addListener(GameMessageType eventType, OnMessageDelegate handler)
	{
		Delegate d;
		eventTable.TryGetValue(eventType, out d);
		// TryGetValue leaves d null for a new key, and Combine(null, handler) gives the handler
		// itself. Combine throws on a different delegate type, so each message type must keep one
		// signature.
		eventTable[eventType] = Delegate.Combine(d, handler);
	}

	public static void removeListener(GameMessageType eventType, OnMessageDelegate handler)
	{
		Delegate d;
		if (eventTable.TryGetValue(eventType, out d))
		{
			d = Delegate.Remove(d, handler);
			// Remove gives null once the last handler is gone, and the key is then dropped so the
			// table keeps no empty entries.
			if (d == null) eventTable.Remove(eventType);
			else eventTable[eventType] = d;
		}
	}

	public static void postMessage(GameMessageType eventType)
	{
		Delegate d;
		if (eventTable.TryGetValue(eventType, out d) && d is OnMessageDelegate)
		{
			((OnMessageDelegate)d)();
		}
	}
}

public static class Messenger<T>
{
	public static void addListener(GameMessageType eventType, OnMessageDelegate<T> handler)
	{
		Delegate d;
		Messenger.eventTable.TryGetValue(eventType, out d);
		Messenger.eventTable[eventType] = Delegate.Combine(d, handler);
	}

	public static void removeListener(GameMessageType eventType, OnMessageDelegate<T> handler)
	{
		Delegate d;
		if (Messenger.eventTable.TryGetValue(eventType, out d))
		{
			d = Delegate.Remove(d, handler);
			if (d == null) Messenger.eventTable.Remove(eventType);
			else Messenger.eventTable[eventType] = d;
		}
	}

	public static void postMessage(GameMessageType eventType, T arg1)
	{
		Delegate d;
		if (Messenger.eventTable.TryGetValue(eventType, out d) && d is OnMessageDelegate<T>)
		{
			((OnMessageDelegate<T>)d)(arg1);
		}
	}
}
