using System;
using UnityEngine;

/// <summary>
/// Hands each remote action (from an alert button or an advert) on to whoever carries it out.
/// </summary>
public static class RemoteActionManager
{
	public static event Action<RemoteAction> onRemoteAction;

	public static void HandleRemoteAction(RemoteAction action)
	{
		Debug.Log("RemoteActionManager.HandleRemoteAction - type:" + action.type + " payload:" + action.payload);
		if (onRemoteAction != null)
		{
			onRemoteAction(action);
		}
	}
}
