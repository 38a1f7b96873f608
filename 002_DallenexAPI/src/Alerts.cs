using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the server alerts of the settings. TryTriggerAlert counts a visit to a place and, when
/// alerts are on, the group's impressions are reached and no alert showed within
/// timeBetweenAlerts seconds, hands the group's first alert still due to its handler. An alert is
/// due until it has been shown maxCount times, and not again within timeBetweenMatchingAlerts
/// seconds. CloseAlert runs the remote action of the button chosen.
/// </summary>
public static class Alerts
{
	private static Dictionary<string, IAlertHandler> handlers = new Dictionary<string, IAlertHandler>();
	private static Dictionary<string, int> impressions = new Dictionary<string, int>();
	private static float lastAlertTime = -1;

	public static void Init()
	{
		handlers.Clear();
		impressions.Clear();
		lastAlertTime = -1;
	}

	public static void AddHandler(string name, IAlertHandler handler)
	{
		handlers[name] = handler;
	}

	public static void TryTriggerAlert(AlertGroupDefinition definition)
	{
		GameSettingsDefinition settings = GameSettings.instance.definition;
		if (!settings.alertsEnabled)
			return;

		int seen = 0;
		impressions.TryGetValue(definition.name, out seen);
		impressions[definition.name] = ++seen;
		if (seen < definition.impressions)
			return;
		if (lastAlertTime >= 0 && Time.realtimeSinceStartup - lastAlertTime < settings.timeBetweenAlerts)
			return;

		long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		foreach (AlertDefinition alert in definition.alerts)
		{
			int count = PlayerPrefs.GetInt("alertCount_" + alert.id, 0);
			long last = long.Parse(PlayerPrefs.GetString("alertTime_" + alert.id, "0"));
			if (count >= alert.maxCount || now - last < settings.timeBetweenMatchingAlerts || !handlers.ContainsKey(alert.handler))
				continue;

			PlayerPrefs.SetInt("alertCount_" + alert.id, count + 1);
			PlayerPrefs.SetString("alertTime_" + alert.id, now.ToString());
			PlayerPrefs.Save();
			impressions[definition.name] = 0;
			lastAlertTime = Time.realtimeSinceStartup;
			handlers[alert.handler].HandleAlert(alert);
			return;
		}
	}

	public static void CloseAlert(AlertDefinition alert, string buttonText)
	{
		if (alert == null)
			return;
		foreach (AlertButtonDefinition button in alert.buttons)
		{
			if (button.text == buttonText && button.action != null)
			{
				RemoteActionManager.HandleRemoteAction(button.action);
				return;
			}
		}
	}
}
