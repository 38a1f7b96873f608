using UnityEngine;

/// <summary>
/// The bonuses tiles can carry (prefab "BonusManager", one per battle) and the effects and sounds
/// they share. Random bonuses are dealt by frequency among the enabled ones.
/// </summary>
public class BonusManager : MonoBehaviour
{
	private static BonusManager instance;

	public BonusInfo[] bonuses;
	public GameObject berserkerEffect;
	public GameObject berserkerEffectLo;
	public GameObject poisonEffect;
	public GameObject sleepEffect;
	public AudioClip diceSound;
	public AudioClip shieldSound;

	private int totalFrequency;

	public static BonusManager GetInstance()
	{
		if (instance == null)
		{
			GameObject go = Instantiate(Resources.Load("BonusManager")) as GameObject;
			instance = go.GetComponent<BonusManager>();
		}
		return instance;
	}

	void Awake()
	{
		instance = this;
		UpdateFrequencies();
	}

	void OnDestroy()
	{
		if (instance == this) instance = null;
	}

	public void UpdateFrequencies()
	{
		totalFrequency = 0;
		foreach (BonusInfo bonus in bonuses)
		{
			if (bonus.isEnabled) totalFrequency += bonus.frequency;
		}
	}

	public BonusInfo GenerateRandomBonus()
	{
		int rnd = Random.Range(0, totalFrequency);
		foreach (BonusInfo bonus in bonuses)
		{
			if (!bonus.isEnabled) continue;
			if (rnd < bonus.frequency) return bonus;
			rnd -= bonus.frequency;
		}
		return GetBonusById(0);
	}

	public BonusInfo GetBonusById(int id)
	{
		foreach (BonusInfo bonus in bonuses)
		{
			if (bonus.id == id) return bonus;
		}
		return null;
	}
}
