/*
 * Runs windows one at a time through a queue of open and close actions, which one coroutine loop
 * works through. Named managers are created on first request, one GameObject each, and are kept in
 * a static dictionary until destroyed. An open loads the scene additively, waits for the new
 * Window2 to register through currentManager and finish Start, then opens it. The state field
 * gates requests: OpenWindow and OpenPrevious act only while EMPTY or IDLE, and QueueWindow parks
 * requests that arrive while busy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WindowManager2 : MonoBehaviour {

	/// <summary>
	/// This is the manager whose window is currently loading. Window2.Awake registers with it.
	/// </summary>
	public static WindowManager2 currentManager;
	public Window2 currentWindow;
	private string managerName = string.Empty;
	private WindowManagerState state = WindowManagerState.EMPTY;
	// windows will only get put into this queue while the queue is being processed.  This is so that you can't open two windows
	// at the same time, but they will eventually get opened after the first is loaded.
	private Queue<WindowAction> onEmptyQueue = new Queue<WindowAction>();
	// A queue of actions to be applied
	private Queue<WindowAction> actionQueue = new Queue<WindowAction>();
	/// <summary>
	/// Holds open actions that had isAddToHistory set, newest on top. OpenPrevious pops from it to
	/// go back.
	/// </summary>
	public Stack<WindowAction> history = new Stack<WindowAction>();
	// list of all windows currently managed
	private List<Window2> currentWindows = new List<Window2>();

	public static WindowManager2 GetInstance() {
		return GetInstance("Default");
	}

	public static WindowManager2 GetInstance(string managerName) {
		return GetInstance(managerName, 1.0f);
	}

	//allow the passing of a z-depth override for managers
	public static WindowManager2 GetInstance(string managerName, float overrideZ) {
		if (!managers.ContainsKey(managerName)) {
			GameObject go = new GameObject("WindowManager2_" + managerName);
			Vector3 pos = go.transform.localPosition;
			// Each new manager's z is 2 lower for every manager that already exists, so the third
			// one created gets -4. A non-positive overrideZ is used as given.
			if (overrideZ>0) {
				pos.z = -managers.Count*2.0f;
			} else {
				pos.z = overrideZ;
			}
			go.transform.localPosition = pos;
			WindowManager2 wm = go.AddComponent<WindowManager2>();
			wm.managerName = managerName;
			managers.Add(managerName, wm);
		}
		
		return managers[managerName];
	}
	
	public void OnDestroy() {
		// This frees the name, so a later GetInstance call builds a new manager.
		managers.Remove(managerName);
	}
	
	public void SetWindow(Window2 window) {
		currentWindow = window;
	}

	public void QueueWindow(string scene) {
		QueueWindow(scene, null);
	}

	public void QueueWindow(string scene, Window2Params parameters) {
		WindowAction action = new WindowAction();
		action.scene = scene;
		action.parameters = parameters;

		bool doAddAction = true;
		// While the manager is busy, the request is parked in onEmptyQueue. A request for the
		// window already current is also parked, not dropped.
		if (state != WindowManagerState.EMPTY && state != WindowManagerState.IDLE) {
			doAddAction = false;
		} else {
			if (currentWindow != null && currentWindow.name == scene) {
				doAddAction = false;
			}
		}

		if (doAddAction) {
			actionQueue.Enqueue(action);
			StartProcessActions();
		} else {
			// Each completed close in ProcessActions moves one parked action back into
			// actionQueue.
			onEmptyQueue.Enqueue(action);
		}
	}

	public void OpenWindow(string scene) {
		OpenWindow(scene, null);
	}

	public void OpenWindow(string scene, Window2Params parameters) {
		// Requests made while busy are ignored, as are requests for the window already current.
		// Otherwise the current window's close is queued ahead of the open, so the two run in that
		// order.
		if (state == WindowManagerState.EMPTY || state == WindowManagerState.IDLE) {
			bool isAlreadyOpen = false;
			if (currentWindow != null && currentWindow.name == scene) {
				isAlreadyOpen = true;
			}
			
			if (!isAlreadyOpen) {
				// only prepray to close the current window if there is one
				if (currentWindow != null) {
					WindowAction closeAction = new WindowAction();
					closeAction.type = WindowActionType.CLOSE;
					closeAction.window = currentWindow;
					actionQueue.Enqueue(closeAction);
				}
				
				WindowAction action = new WindowAction();
				action.scene = scene;
				action.parameters = parameters;
				actionQueue.Enqueue(action);
				StartProcessActions();
			}
		}
	}

	// Useful for opening a window overlay without closing the current window
	public void OpenWindowOverlay(string scene) {
		OpenWindowOverlay(scene, null);
	}

	public void OpenWindowOverlay(string scene, Window2Params parameters) {
		Debug.Log("WM2.OpenWindowOverlay(:" + scene + ") - state:" + state);
		WindowAction action = new WindowAction();
		action.scene = scene;
		action.parameters = parameters;
		// The action is queued whatever the state. A loop that is already running reads
		// actionQueue until it is empty, so it picks this action up.
		actionQueue.Enqueue(action);
		if (state == WindowManagerState.EMPTY || state == WindowManagerState.IDLE) {
			StartProcessActions();
		}
	}

	public bool OpenPrevious() {
		return OpenPrevious(null);
	}

	public bool OpenPrevious(Window2Params newParams) {
		if (state == WindowManagerState.EMPTY || state == WindowManagerState.IDLE) {
			if (currentWindow != null) {
				// The close is queued without starting processing, so the close and the reopen run
				// in one pass. The first Pop discards the top entry, and the second takes the
				// entry beneath it.
				CloseWindow(currentWindow, false);
				history.Pop();
				if (history.Count > 0) {
					WindowAction lastWindow = history.Pop();
					if (newParams != null) {
						lastWindow.parameters = newParams;
					}
					// The flag makes ProcessActions push this entry back onto history when it
					// reopens.
					lastWindow.isAddToHistory = true;
					actionQueue.Enqueue(lastWindow);
					StartProcessActions();
					return true;
				} else {
					// if there is nothing left in the queue, just go to the main menu as a default
					WindowAction action = new WindowAction();
					action.scene = "MainMenu";
					actionQueue.Enqueue(action);
					StartProcessActions();
				}
			}
		}
		return false;
	}

	private void StartProcessActions() {
		// PREPPING makes the state busy at once, so OpenWindow and OpenPrevious refuse requests
		// until processing ends.
		SetState(WindowManagerState.PREPPING);

		StartCoroutine(ProcessActions());
	}

	private IEnumerator ProcessActions() {
		while (actionQueue.Count > 0) {
			WindowAction currentAction = actionQueue.Dequeue();

			switch (currentAction.type) {
				case WindowActionType.CLOSE:
					currentWindows.Remove(currentAction.window);
					SetState(WindowManagerState.CLOSING);
					yield return StartCoroutine(currentAction.window.Close());
					// After the close, no window is current and the state is EMPTY. At most one
					// parked action joins the queue, so the loop goes on with it.
					currentWindow = null;
					SetState(WindowManagerState.EMPTY);

					// Inspect the onEmptyQueue, and if there are any actions waiting to be added after the current window closes, add them now
					if (onEmptyQueue.Count > 0) {
						actionQueue.Enqueue(onEmptyQueue.Dequeue());
					}

					break;
				case WindowActionType.OPEN:
					if (currentAction.isAddToHistory) {
						history.Push(currentAction);
					}
					yield return StartCoroutine(LoadWindow(currentAction));
					break;
			}
		}
	}

	private IEnumerator LoadWindow(WindowAction action) {
		SetState(WindowManagerState.LOADING);
		// currentManager must point here before the scene loads. The new window's Awake registers
		// through it, and the loop below waits for that registration.
		currentManager = this;
		currentWindow = null;
		#pragma warning disable
		AsyncOperation async = Application.LoadLevelAdditiveAsync(action.scene);
		yield return async;
 
		while (currentWindow == null) {
			yield return null;
		}
		
		currentWindows.Add(currentWindow);
		state = WindowManagerState.OPENING;
		SetState(WindowManagerState.OPENING);
		currentWindow.transform.parent = transform;
		Vector3 pos = currentWindow.transform.localPosition;
		// Each managed window sits 2 units lower in local z than the one before it. The first is
		// at -1 and the second at -3.
		pos.z = -1.0f - (currentWindows.Count-1)*2.0f;
		currentWindow.transform.localPosition = pos;
		
		// Open waits for the window's Start, so subclass setup such as the panel offset finishes
		// first.
		while (!currentWindow.hasStarted) {
			yield return null;
		}

		yield return StartCoroutine(currentWindow.Open(action.parameters));
		// IDLE is set only after the window's open animation has finished.
		SetState(WindowManagerState.IDLE);
	}

	public void CloseWindow() {
		if (currentWindow != null) {
			CloseWindow(currentWindow);
		}
	}
	
	public void CloseWindow(Window2 window) {
		CloseWindow(window, true);
	}

	/// <summary>
	/// The public overloads start processing at once. OpenPrevious passes false so that the close
	/// and the reopen are queued together.
	/// </summary>
	private void CloseWindow(Window2 window, bool isAutoStart) {
		WindowAction action = new WindowAction();
		action.type = WindowActionType.CLOSE;
		action.window = window;

		actionQueue.Enqueue(action);

		if (isAutoStart) {
			StartProcessActions();
		}
	}

	private void SetState(WindowManagerState state) {
		this.state = state;
	}

	public WindowManagerState GetState() {
		return state;
	}

	public void GoToGemsMenu() {
		OpenWindow("GetGemsMenu");
	}

	public void GoToEnergyMenu() {
		OpenWindow("GetEnergyMenu");
	}

	public void GoToMainMenu() {
		// Lite builds open a separate main menu scene.
		if (Jungle.GetInstance().isLite) {
			OpenWindow("MainLiteMenu");
		} else {
			OpenWindow("MainMenu");
		}
	}

	/////////////////////////////////////////////////////////////////////////////////////
	// INSTANCES OF WINDOW MANAGERS - USE WHERE NECESSARY
	/////////////////////////////////////////////////////////////////////////////////////
	private static Dictionary<string,WindowManager2> managers = new Dictionary<string,WindowManager2>();
}
