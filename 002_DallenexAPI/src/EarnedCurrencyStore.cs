/*
 * Keeps three integer currency totals in a ScriptableObject, mirrored in PlayerPrefs. The totals
 * are loaded when the asset is enabled, and every change or clear writes all three and flushes.
 * Updates add the amount with no range check, so a negative amount subtracts.
 */
using UnityEngine;

public class EarnedCurrencyStore : ScriptableObject 
{
	public int coins;
	public int gems;
	public int energy;

	private void OnEnable()
	{
		LoadFromStore();
	}

	public void UpdateCoins(int incAmount)
	{
		coins += incAmount;
		SaveToStore();
	}
	
	public void UpdateGems(int incAmount)
	{
		gems += incAmount;
		SaveToStore();
	}
	
	public void UpdateEnergy(int incAmount)
	{
		energy += incAmount;
		SaveToStore();
	}

	public bool IsEmpty()
	{
		// A negative total counts as non-empty.
		return (coins == 0 && gems == 0 && energy == 0);
	}

	public void Clear()
	{
		coins = 0;
		gems = 0;
		energy = 0;
		SaveToStore();
	}

	protected void LoadFromStore()
	{
		coins = PlayerPrefs.GetInt("ECS1", 0);
		gems = PlayerPrefs.GetInt("ECS2", 0);
		energy = PlayerPrefs.GetInt("ECS3", 0);
	}

	public void SaveToStore()
	{
		PlayerPrefs.SetInt("ECS1", coins);
		PlayerPrefs.SetInt("ECS2", gems);
		PlayerPrefs.SetInt("ECS3", energy);
		PlayerPrefs.Save();
	}

}
