/*
 * Tracks one character's unlock flag, XP, outfit and celebration id, persisted as one encoded
 * PlayerPrefs string keyed by dataId and dataVersion. Construction seeds xp from startXP,
 * subscribes to outfit changes and then loads any stored profile, and id 0 ends up unlocked.
 * Unlock, UpdateCelebration, GainXP and outfit changes rewrite the stored string and raise
 * onUpdated. Reset and Populate only change the fields in memory.
 */
using UnityEngine;
using System.Text;

public class MonkeyProfile 
{
	public event System.Action onUpdated;

	public int id;	// the character id

	public bool isUnlocked;
	public bool isNeedingRefresh;

	public int xp;
	public Outfit outfit;
	public int celebration;
	public int startXP = 20;

	private int dataId;
	private int dataVersion = 5;

	public MonkeyProfile(int id, int dataId, int startXP)
	{
		this.id = id;
		this.dataId = dataId;
		this.startXP = startXP;
		xp = startXP;

		outfit = new Outfit();
		outfit.onUpdated += OnOutfitUpdated;
		GetStoredProfile();
		if (id == 0) isUnlocked = true;
	}

	public void Reset()
	{
		// Before unlocking is reset, isNeedingRefresh takes the old unlock state, so a previously
		// unlocked character is flagged for refresh.
		isNeedingRefresh = isUnlocked;
		isUnlocked = (id == 0);
		xp = startXP;
		outfit.Clear(false);
	}

	public void Populate(bool isUnlocked, int xp, string data, int celebration)
	{
		// The server value cannot lock character 0.
		if (id != 0) this.isUnlocked = isUnlocked;
		this.isNeedingRefresh = this.isUnlocked;
		this.xp = xp;
		outfit.LoadData(data);
		this.celebration = celebration;
	}

	private void OnOutfitUpdated()
	{
		SetStoredProfile();
	}

	public void Unlock()
	{
		isUnlocked = true;
		SetStoredProfile();
	}

	public void UpdateCelebration(int newCelebrationId)
	{
		celebration = newCelebrationId;
		SetStoredProfile();
	}

	public int GainXP(int amount)
	{
		xp += amount;
		SetStoredProfile();
		return xp;
	}

	public string[] GetCharData()
	{
		string[] data = new string[3];
		data[0] = id + string.Empty;
		data[1] = outfit.GetData ();

		AnimationItem celebrationItem = Jungle.GetInstance().wardrobe.GetAnimationItemById(celebration);
		// The third entry is the celebration's animation name, or empty when the wardrobe has no
		// item with that id.
		data[2] = (celebrationItem == null) ? string.Empty : celebrationItem.animName;
		return data;
	}



	// Profile Save

	private bool GetStoredProfile()
	{
		string data = PlayerPrefs.GetString("data" + dataId + "_" + dataVersion, string.Empty);

		if (data.Length > 0)
		{
			Encoding encoding = System.Text.Encoding.UTF8;
			byte[] bytes2 = System.Convert.FromBase64String(data);
			string data2 = encoding.GetString(bytes2, 0, bytes2.Length);

			// drop the first and last char before decoding again
			byte[] bytes3 =  System.Convert.FromBase64String(data2.Substring(1, data2.Length-2));
			string data5 = encoding.GetString(bytes3, 0, bytes3.Length);

			// drop the trailing marker char
			string data6 = data5.Substring(0, data5.Length-1);

			// This reverses SetStoredProfile. It expects four '$'-separated parts in the order
			// unlocked flag, outfit data, celebration, xp; int.Parse throws if the celebration or
			// xp text is not a number.
			string[] unencoded = data6.Split('$');
			isUnlocked = (unencoded[0] == "1");
			outfit.LoadData(unencoded[1]);
			celebration = int.Parse(unencoded[2]);
			xp = int.Parse(unencoded[3]);
			return true;
		}

		return false;
	}

	private void SetStoredProfile()
	{
		// For example, unlocked, outfit data "x", celebration 2 and xp 40 give "1$x$2$40". A '*'
		// is appended, the result is Base64-encoded, wrapped as 'b'+text+'a' and Base64-encoded
		// again.
		string data = (isUnlocked ? 1 : 0) + "$" + outfit.GetData () + "$" + celebration + "$" + xp;

		Encoding encoding = System.Text.Encoding.UTF8;
		string data3 = data+"*";

		byte[] bytes2 = encoding.GetBytes(data3);
		string data2 = System.Convert.ToBase64String(bytes2);
		
		byte[] bytes = encoding.GetBytes("b"+data2+"a");
		string data5 = System.Convert.ToBase64String(bytes);

		// For example, dataId 3 with dataVersion 5 stores under "data3_5".
		PlayerPrefs.SetString("data" + dataId + "_" +dataVersion, data5);

		if (onUpdated != null)
			onUpdated();
	}

	private void ClearStoredProfile()
	{
		PlayerPrefs.DeleteKey("data" + dataId + "_" + dataVersion);
	}
}
