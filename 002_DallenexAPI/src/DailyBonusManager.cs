using System;
using UnityEngine;

/// <summary>
/// Gives one bonus a day. Days in a row count up to dailyBonusMaxDays and pick the day's entry of
/// the settings list dailyBonuses; a missed day starts again at day one. The very first visit
/// gives a bonus only when isDailyFirst is set.
/// </summary>
public static class DailyBonusManager
{
	public static event Action<DailyBonus> onDailyBonusTriggered;

	public static void CheckForDailyBonus()
	{
		GameSettingsDefinition settings = GameSettings.instance.definition;
		int today = (int)(DateTime.Now.Date - new DateTime(1970, 1, 1)).TotalDays;
		int lastDay = PlayerPrefs.GetInt("dailyBonusDay", -1);
		if (lastDay == today)
			return;

		bool isFirst = lastDay == -1;
		int days = (lastDay == today - 1) ? Mathf.Min(PlayerPrefs.GetInt("dailyBonusDays", 0) + 1, settings.dailyBonusMaxDays) : 1;
		PlayerPrefs.SetInt("dailyBonusDay", today);
		PlayerPrefs.SetInt("dailyBonusDays", days);
		PlayerPrefs.Save();

		if ((isFirst && !settings.isDailyFirst) || settings.dailyBonuses == null || settings.dailyBonuses.Length == 0)
			return;

		DailyBonusDef def = settings.dailyBonuses[Mathf.Min(days, settings.dailyBonuses.Length) - 1];
		if (onDailyBonusTriggered != null)
		{
			onDailyBonusTriggered(new DailyBonus { type = def.type, seqDays = days, amount = def.amount, isFirst = isFirst });
		}
	}
}
