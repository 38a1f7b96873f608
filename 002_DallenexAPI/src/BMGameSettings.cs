using UnityEngine;

/// <summary>
/// Which monkey the player has chosen (kept in PlayerPrefs "currentMonkey") and its profile.
/// </summary>
public class BMGameSettings
{
	private static BMGameSettings instance;

	public int currentSelectedMonkey;

	public static BMGameSettings GetInstance()
	{
		if (instance == null)
		{
			instance = new BMGameSettings();
			instance.currentSelectedMonkey = PlayerPrefs.GetInt("currentMonkey", 0);
		}
		return instance;
	}

	public void UpdateCurrentSelectedMonkey(int id)
	{
		currentSelectedMonkey = id;
		PlayerPrefs.SetInt("currentMonkey", id);
		PlayerPrefs.Save();
	}

	public MonkeyProfile GetCurrentMonkey()
	{
		return PlayerProfile.GetInstance().monkeys[currentSelectedMonkey];
	}

	/// <summary>
	/// The chosen monkey when it is unlocked, else the first monkey, which always is.
	/// </summary>
	public MonkeyProfile GetCurrentAvailableMonkey()
	{
		MonkeyProfile monkey = GetCurrentMonkey();
		return monkey.isUnlocked ? monkey : PlayerProfile.GetInstance().monkeys[0];
	}
}
