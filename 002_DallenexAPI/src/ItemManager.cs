using UnityEngine;

/// <summary>
/// The weapons a monkey holds in battle: each is copied from the prefab that Jungle names and put
/// in the monkey's holder for it (or on its body part), and removed when the move is over.
/// </summary>
public class ItemManager : MonoBehaviour
{
	public GameObject blowPipe;
	public GameObject gatlingGun;
	public GameObject mace;
	public GameObject shotgun;

	private GameObject shield;

	private GameObject Create(GlobalObjectData data, Transform holder)
	{
		BMonkey monkey = GetComponent<BMonkey>();
		GameObject go = Instantiate(data.prefab) as GameObject;
		go.transform.parent = holder != null ? holder : monkey.GetBodyPart(data.parent);
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		return go;
	}

	public void CreateBlowPipe()
	{
		blowPipe = Create(Jungle.GetInstance().blowPipe, GetComponent<BMonkey>().blowpipeHolder);
	}

	public void DestroyBlowPipe()
	{
		Destroy(blowPipe);
	}

	/// <summary>A dart at the pipe's mouth, left free in the world to fly.</summary>
	public GameObject CreateDart()
	{
		GameObject dart = Create(Jungle.GetInstance().blowDart, GetComponent<BMonkey>().dartPos);
		dart.transform.parent = null;
		return dart;
	}

	public void CreateShield()
	{
		shield = Create(Jungle.GetInstance().shield, GetComponent<BMonkey>().shieldHolder);
	}

	public void RemoveShield()
	{
		if (shield != null) Destroy(shield);
	}

	public void OnCreateGatlingGun()
	{
		gatlingGun = Create(Jungle.GetInstance().gatlingGun, null);
	}

	public void OnDestroyGatlingGun()
	{
		Destroy(gatlingGun);
	}

	public void OnCreateMace()
	{
		mace = Create(Jungle.GetInstance().mace, GetComponent<BMonkey>().maceHolder);
	}

	public void OnRemoveMace()
	{
		if (mace != null) Destroy(mace);
	}

	public void OnCreateShotgun()
	{
		shotgun = Create(Jungle.GetInstance().shotgun, GetComponent<BMonkey>().shotgunHolder);
	}

	public void OnRemoveShotgun()
	{
		Destroy(shotgun);
	}
}
