using UnityEngine;

/// <summary>
/// A view of the overlay: knows the client and the overlay, and is alive between Opened and Closed;
/// each showing is a new copy of its prefab, so a closed view is destroyed.
/// </summary>
public class BaseDallenexView : MonoBehaviour, DallenexAPI.IDallenexOverlayView {
	protected DallenexAPI.DallenexClientAPI client;
	protected DallenexOverlay overlay;
	protected bool isAlive;

	protected virtual void Awake() {
		client = DallenexAPI.DallenexClientAPI.instance;
		overlay = DallenexOverlay.instance;
	}

	public virtual void Opened() {
		isAlive = true;
	}

	public virtual void Closed() {
		isAlive = false;
		Destroy(GetParent());
	}

	public virtual GameObject GetParent() {
		return gameObject;
	}
}
