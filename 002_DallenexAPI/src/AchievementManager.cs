/*
 * Keeps the game's achievement list, records progress and completions, and saves it to PlayerPrefs
 * and restores it from there. Init builds the list in a fixed order and subscribes to each entry's
 * onUpdated. It then reloads saved progress, so every later change goes through
 * OnAchievementUpdated. That handler shows an alert and unlocks wardrobe items on completion, and
 * it re-saves the whole list. Lookups by AchievementType and by stored or server id all treat the
 * number as a list index, so the order of Adds in Init must match those numbers.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Text;

public class AchievementManager : MonoBehaviour {
	/// <summary>
	/// Set by Awake or created on demand by GetInstance; the container is kept across scene loads.
	/// </summary>
	private static AchievementManager instance;	
	public Material blackMaterial;
	/// <summary>
	/// Types recorded with isQueue set wait here until ProcessRecordedAchievements applies them.
	/// </summary>
	private List<AchievementType> recordQueue = new List<AchievementType>();
	/// <summary>
	/// Forms the PlayerPrefs key, so saves go under "data2".
	/// </summary>
	private int dataId = 2;
	public List<Achievement> achievements = new List<Achievement>();
	
	public static AchievementManager GetInstance()	{
		if(instance == null)		
		{				
			GameObject container = new GameObject("AchievementManager");
			instance = container.AddComponent<AchievementManager>();
			DontDestroyOnLoad(container);
		}				
							
		return instance;	
	}
	
	void Awake()	
	{
		if(instance == null)
		{
			instance = this;	
		}
		
		Init();
	}
	
	private void Init()	{
		// GetAchievement and UpdateAchievement index this list with (int)type, so this line must
		// stay at the enum's value 0 and each later Add at the next value.
		achievements.Add(new Achievement(AchievementType.TRAINING_COMPLETE, "Training Done", "Complete Battle Training", 0));
		achievements.Add(new Achievement(AchievementType.FIRST_WIN, "First Win", "Win a Battle", 0));
		achievements.Add(new Achievement(AchievementType.FIRST_KILL, "First Kill", "Finish off your first opponent", 0));
		achievements.Add(new Achievement(AchievementType.DOUBLE_KILL, "Double Kill", "Finish off two opponents in one move", 0));
		achievements.Add(new Achievement(AchievementType.TRIPLE_KILL, "Triple Kill", "Finish off three opponents in one move", 0));
		achievements.Add(new Achievement(AchievementType.UNTOUCHABLE, "Untouchable", "Win a Battle without losing any health", 0));
		achievements.Add(new Achievement(AchievementType.COMEBACK_KING, "Comeback King", "Win a Battle after being below 5% health", 0));
		achievements.Add(new Achievement(AchievementType.UNDERDOG, "Underdog", "Win a Battle against 3 higher ranked opponents", 0));
		achievements.Add(new Achievement(AchievementType.LUCKY_STREAK, "Lucky Streak", "Win 5 Battle Offs in a row", 0));
		achievements.Add(new Achievement(AchievementType.UNLUCKY_STREAK, "Unlucky Streak", "Lose 5 Battle Offs in a row", 0));
		achievements.Add(new Achievement(AchievementType.HOT_STREAK_1, "Hot Streak I", "Win 3 multiplayer Battles in a row", 0));
		achievements.Add(new Achievement(AchievementType.HOT_STREAK_2, "Hot Streak II", "Win 5 multiplayer Battles in a row", 0));
		achievements.Add(new Achievement(AchievementType.HOT_STREAK_3, "Hot Streak III", "Win 7 multiplayer Battles in a row", 0));
		achievements.Add(new Achievement(AchievementType.HOT_STREAK_4, "Hot Streak IV", "Win 10 multiplayer Battles in a row", 0));
		achievements.Add(new Achievement(AchievementType.HOT_STREAK_5, "Hot Streak V", "Win 15 multiplayer Battles in a row", 0));
		
		//local game achievements
		achievements.Add (new Achievement(AchievementType.NINJA, "Ninja", "Stay hidden for 10 turns in a row", 0));
		achievements.Add (new Achievement(AchievementType.PWNED, "Pwned", "Kill yourself with a Meteor strike", 0));
		achievements.Add (new Achievement(AchievementType.SURVIVOR, "Survivor", "Win a Battle without healing", 0));
		achievements.Add (new Achievement(AchievementType.EARLY_BATH, "Early Bath", "Get killed on the first turn", 0));
		achievements.Add (new Achievement(AchievementType.SHOCKWAVE_WIN, "Shockwave Win", "Win a Battle with a Shockwave", 0));
		achievements.Add (new Achievement(AchievementType.SHOTGUN_WIN, "Shotgun Win", "Win a Battle using a Shotgun", 0));
		achievements.Add (new Achievement(AchievementType.MACE_WIN, "Mace Win", "Win a Battle with a Mace", 0));
		achievements.Add (new Achievement(AchievementType.LIGHTNING_WIN, "Lightning Win", "Win a Battle with a Lightning strike", 0));
		achievements.Add (new Achievement(AchievementType.METEOR_WIN, "Meteor Win", "Win a Battle with a Meteor", 0));
		achievements.Add (new Achievement(AchievementType.BANANA_BOMBS_WIN, "Banana Win", "Win a battle with Banana Bombs", 0));
		achievements.Add (new Achievement(AchievementType.SMACKDOWN_WIN, "Smackdown Win", "Win a battle with a Smackdown", 0));
		achievements.Add (new Achievement(AchievementType.GATLING_GUN_WIN, "Gatling Win", "Win a battle with the Gatling Gun", 0));
		
		//BC Achievement
		achievements.Add(new Achievement(AchievementType.BATTLE_CHAMP, "Battle Champ", "Be a Battle Champ!", 0));
		
		//add event handlers
		int len = achievements.Count;
		for(int i=0; i<len; i++)
		{
			Achievement achievement = achievements[i];
			
			if(achievement != null)
			{
				achievement.onUpdated += OnAchievementUpdated;
			}
		}
		
		// This runs after the handlers are attached, so loaded progress reaches the same
		// achievement objects that raise onUpdated.
		GetStoredAchievements();
	}
	
	private void Load(int[] dataList)
	{
		int len = dataList.Length;
		for(int i=0; i<len; i++)
		{
			achievements[i].UpdatePercent(dataList[i], false);
		}
	}
	
	public void RecordAchievement(AchievementType type)	{
		RecordAchievement(type, false);
	}
	
	public void RecordAchievement(AchievementType type, bool isQueue){
		Debug.Log ("AchievementManager.RecordAchievement - type:"+type);
		
		//check if this is the lite version
		if(!Jungle.GetInstance().isLite)
		{
			if(isQueue)
			{
				recordQueue.Add(type);
			}else{
				UpdateAchievement(type, 100);
			}
		}
	}

	public void ProcessRecordedAchievements(){
		// Duplicate queued types are each applied at 100 again.
		for (int i=0; i<recordQueue.Count; i++){
			UpdateAchievement(recordQueue[i], 100);
		}
		recordQueue.Clear ();
	}

	public void UpdateAchievement(AchievementType type, int percent){	
		// A type whose integer value is beyond the list's count throws
		// ArgumentOutOfRangeException.
		Achievement achievement = achievements[((int)type)];
		achievement.UpdatePercent(percent, true);
	}
	
	private void OnAchievementUpdated(Achievement achievement, bool isComplete)
	{
		if(isComplete)
		{
			//its completed so trigger the UI here
			Window2Params windowParams = new AchievementAlertMenuParams()
			{
				achievement = achievement
			};
			
			WindowManager2.GetInstance("AchievementAlerts", -4f).QueueWindow("AchievementAlertMenu", windowParams);

			List<CustomisableItem> unlockables = Jungle.GetInstance().wardrobe.CheckAchievementId(achievement.id);
			if(unlockables.Count > 0)
			{
				PlayerProfile.GetInstance().AddAvailableCustomisableItems(unlockables);
			}
		}
		
		// Saving runs on every update, completed or not, so the stored string always holds the
		// full current list.
		SetStoredAchievements();
	}
	
	public Achievement GetAchievement(AchievementType type)
	{
		return achievements[((int)type)];
	}
	
	public int GetTotalAchievements(){
		return achievements.Count;	
	}
	
	/// <summary>
	/// Walks every entry with no null check, unlike Init and SetStoredAchievements, so a null entry
	/// would throw here.
	/// </summary>
	public int GetAchievementsCompleted(){
		int len = achievements.Count;
		int count = 0;
		
		for(int i=0; i<len; i++){
			Achievement achievement = achievements[i];
			
			if(achievement.IsComplete())
			{
				count++;
			}
		}
		
		return count;
	}
	
	
	//this is used to copy the achievements data retrieved from the server
	public void UpdateAchievements(string[] dataStr)
	{
		// Each entry is an achievement id, which is used directly as a list index and set to 100
		// percent. Entries that don't parse, such as empty strings, are skipped, as are ids at or
		// beyond the count. Negative ids pass this test and would throw.
		int len = dataStr.Length;
		
		for(int i=0; i<len; i++)
		{
			int id = 0;
			bool success = int.TryParse(dataStr[i], out id);
			
			if(success && id < achievements.Count)
			{
				achievements[id].UpdatePercent(100, false);
			}
		}
		
		SetStoredAchievements();
	}
	
	//this is used to send player achievements to the server
	public string ExportAchievements()
	{
		string ret = string.Empty;
		
		// Once ret is non-empty, every later achievement adds a comma whether or not it is
		// complete. With achievements 0 and 2 of three complete, the result is "0,,2", and
		// UpdateAchievements skips the empty field.
		for(int i=0; i<achievements.Count; i++){
			
			if(ret != string.Empty){
				ret += ",";
			}
			
			if(achievements[i].IsComplete())
			{
				ret += achievements[i].id;
			}
		}
		
		return ret;
	}
	
	/// <summary>
	/// Zeroes percents in memory only. This method does not call SetStoredAchievements itself.
	/// </summary>
	public void Reset(){
		int len = achievements.Count;
		for (int s=0; s<len; s++)
			achievements[s].UpdatePercent(0, false);
	}
	
	private bool GetStoredAchievements(){
		// The stored value is decoded in the reverse order of SetStoredAchievements. Base64
		// decode, drop the wrapping first and last characters, decode again, then drop the
		// trailing "*". Malformed text throws FormatException.
		string dataTxt = PlayerPrefs.GetString("data"+dataId, string.Empty);
		
		if(dataTxt != string.Empty)
		{
			Encoding encoding = Encoding.UTF8;
			
			byte[] dataByte = Convert.FromBase64String(dataTxt);
			string ret = encoding.GetString(dataByte, 0, dataByte.Length);
			
			string tmp = ret.Substring(1, ret.Length-2);
			byte[] dataByte2 = Convert.FromBase64String(tmp);
			
			string tmp2 = encoding.GetString(dataByte2, 0, dataByte2.Length);
			string str = tmp2.Substring(0, tmp2.Length-1);
			
			//Loads the data from storage into the Achievements
			string[] dataList = str.Split('$');
			
			// The list ends with "$", so Split yields a trailing empty element, which the Length-1
			// bound skips.
			int count = dataList.Length-1;
			for(int i=0; i<count; i++){
				if(dataList[i] != string.Empty)
				{
					string[] achievementInfo = dataList[i].Split(',');
					
					int achievementId = int.Parse(achievementInfo[0]);
					// The stored id is used as a list index. An id beyond the list throws; the
					// null check only covers null entries.
					Achievement achievement = achievements[achievementId];
					
					if(achievement != null)
					{
						int percent = int.Parse(achievementInfo[1]);
						achievement.UpdatePercent(percent, false);
					}
				}
			}
		
			return true;
		}
		
		return false;
	}
	
	private void SetStoredAchievements(){
		int len = achievements.Count;
		string str = string.Empty;
		
		for(int i=0; i<len; i++)
		{
			Achievement achievement = achievements[i];
			
			if(achievement != null)
			{
				// Each entry is written as "id,percent$", for example "3,100$".
				str+= achievement.id+","+achievement.percent+"$";
			}
		}
		
		Encoding encoding = Encoding.UTF8;
		
		// The "*" terminator, the "b"/"a" wrapper and the two Base64 passes are exactly what
		// GetStoredAchievements strips, so the two methods must change together.
		string tmp = (str+"*");
		byte[] dataByte = encoding.GetBytes(tmp);
		string tmp2 = Convert.ToBase64String(dataByte);
		
		string tmp3 = "b"+tmp2+"a";
		
		byte[] dataByte2 = encoding.GetBytes(tmp3);
		string tmp4 = Convert.ToBase64String(dataByte2);
		
		PlayerPrefs.SetString("data"+dataId, tmp4);
	}
	
	private void ClearStoredAchievements(){
		PlayerPrefs.DeleteKey("data"+dataId);
	}
}
