using UnityEngine;

/// <summary>
/// A view of the overlay: knows the client and the overlay, and is alive between Opened and Closed.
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
	}

	public virtual GameObject GetParent() {
		return gameObject;
	}
}
