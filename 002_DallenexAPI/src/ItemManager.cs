using UnityEngine;

/// <summary>
/// The weapons a monkey holds in battle: each is copied from the prefab that Jungle names and put
/// in the monkey's holder for it (or on its body part), and removed when the move is over. It sits on
/// a child of the monkey, so the monkey's clip events (OnCreateMace, ...) reach it through BMonkey alone.
/// </summary>
public class ItemManager : MonoBehaviour
{
	public GameObject blowPipe;
	public GameObject gatlingGun;
	public GameObject mace;
	public GameObject shotgun;

	private GameObject shield;

	private BMonkey monkey { get { return transform.parent.GetComponent<BMonkey>(); } }

	private GameObject Create(GlobalObjectData data, Transform holder)
	{
		GameObject go = Instantiate(data.prefab) as GameObject;
		go.transform.parent = holder != null ? holder : monkey.GetBodyPart(data.parent);
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		return go;
	}

	public void CreateBlowPipe()
	{
		blowPipe = Create(Jungle.GetInstance().blowPipe, monkey.blowpipeHolder);
	}

	public void DestroyBlowPipe()
	{
		Destroy(blowPipe);
	}

	/// <summary>A dart at the pipe's mouth, left free in the world to fly.</summary>
	public GameObject CreateDart()
	{
		GameObject dart = Create(Jungle.GetInstance().blowDart, monkey.dartPos);
		dart.transform.parent = null;
		return dart;
	}

	public void CreateShield()
	{
		shield = Create(Jungle.GetInstance().shield, monkey.shieldHolder);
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
		mace = Create(Jungle.GetInstance().mace, monkey.maceHolder);
	}

	public void OnRemoveMace()
	{
		if (mace != null) Destroy(mace);
	}

	public void OnCreateShotgun()
	{
		shotgun = Create(Jungle.GetInstance().shotgun, monkey.shotgunHolder);
	}

	public void OnRemoveShotgun()
	{
		Destroy(shotgun);
	}
}
