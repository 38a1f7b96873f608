using System;

/// <summary>
/// One achievement and how far the player got (percent, 100 is complete). id is the position of
/// its type, under which the progress is saved and exchanged with the server. UpdatePercent with
/// isNotify tells onUpdated, with true when this update completed it.
/// </summary>
public class Achievement
{
	public string id;
	public string name;
	public string description;
	public int percent;

	public Action<Achievement, bool> onUpdated;

	public Achievement(AchievementType type, string name, string description, int percent)
	{
		this.id = ((int)type).ToString();
		this.name = name;
		this.description = description;
		this.percent = percent;
	}

	public bool IsComplete()
	{
		return percent >= 100;
	}

	public void UpdatePercent(int value, bool isNotify)
	{
		bool wasComplete = IsComplete();
		percent = value;
		if (isNotify && onUpdated != null)
		{
			onUpdated(this, IsComplete() && !wasComplete);
		}
	}
}
