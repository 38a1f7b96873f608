/*
 * Base class for windows that WindowManager2 loads as additive scenes. In Awake a window registers
 * with the manager that is loading it, and moves its UI-layer children to layer 0 until Open puts
 * them back. Subclasses animate through ProcessOpen and ProcessClose. These must end by calling
 * OnOpenComplete, which enables input, or OnCloseComplete, which destroys the window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Window2 : MonoBehaviour {
	
	[HideInInspector]
	public WindowState state;
	protected WindowManager2 parentManager;
	[HideInInspector]
	public bool hasStarted;
	private List<GameObject> objs;

	protected virtual void Awake() {
		// LoadWindow sets currentManager before loading the scene, then polls currentWindow until
		// this call fills it in.
		if (WindowManager2.currentManager != null) {
			parentManager = WindowManager2.currentManager;
			parentManager.SetWindow(this);
		}

		objs = new List<GameObject>();
		GetGameObjectsInChildren(ref objs, gameObject);
		for (int i=0; i<objs.Count; i++) {
			objs[i].layer = 0;
		}
	}

	protected virtual void Start() {
		hasStarted = true;
	}

	protected virtual void Enable() {
	}

	protected virtual void Disable() {
	}

	// catch instances where this gameObject gets disabled before the Disable function gets called
	void OnDestroy() {
		Disable();
	}
	
	private void GetGameObjectsInChildren(ref List<GameObject> objs, GameObject parent) {
		// Only children already on the UI layer are collected. The search does not go below a
		// child on another layer, so that child's descendants keep their layer.
		foreach(Transform child in parent.transform) {
			if (child.gameObject.layer == LayerMask.NameToLayer("UI")) {
				objs.Add(child.gameObject);
				GetGameObjectsInChildren(ref objs, child.gameObject);
			}
		}
    }
	
	public IEnumerator Open(Window2Params parameters) {
		// re-add the gameobjects back into the UI layer
		for (int i=0; i<objs.Count; i++) {
			objs[i].layer = LayerMask.NameToLayer("UI");
		}

		state = WindowState.OPENING;
		// State stays OPENING until ProcessOpen calls OnOpenComplete.
		yield return StartCoroutine(ProcessOpen(parameters));
	}

	protected virtual IEnumerator ProcessOpen(Window2Params parameters) {
		OnOpenComplete();
		yield break;
	}

	public virtual void OnOpenComplete() {
		state = WindowState.OPEN;
		Enable();
	}

	protected void CloseSelf() {
		parentManager.CloseWindow(this);
	}

	public IEnumerator Close() {
		state = WindowState.CLOSING;
		// Handlers are detached before the close animation, so the window ignores input while it
		// animates out.
		Disable();
		yield return StartCoroutine(ProcessClose());
	}

	protected virtual IEnumerator ProcessClose() {
		OnCloseComplete();
		yield break;
	}

	public virtual void OnCloseComplete() {
		state = WindowState.CLOSED;
		if (gameObject != null) {
			Destroy(gameObject);
		}
	}
}
