using System.Collections.Generic;
using UnityEngine;
using ModalityMenuFramework;

/// <summary>
/// Key and pad navigation of a screen: a highlight with two pointers that moves between the
/// MenuSelectorPoints below it. Each frame UpdateDirection reads the arrow keys and the stick into
/// directionChange, and subclasses turn that into ChangePoint calls; Return or the pad's first
/// button selects the highlighted item unless it is hidden, and the shoulder buttons go left and right.
/// </summary>
public class MenuSelector : MonoBehaviour
{
	public enum DirectionChange
	{
		NONE,
		UP,
		DOWN,
		LEFT,
		RIGHT
	}

	public delegate void SelectMenuItem(string itemId);

	public delegate void ChangeShoulderDirection(global::DirectionChange direction);

	public event SelectMenuItem onSelectMenuItem;

	public event ChangeShoulderDirection onChangeShoulderDirection;

	[SerializeField]
	protected GameObject leftPointer;
	[SerializeField]
	protected GameObject rightPointer;

	protected DirectionChange directionChange;
	protected MenuSelectorPoint currentPoint;
	protected List<MenuSelectorPoint> points;
	// The layer the pointers are put on while shown.
	protected int activeLayer;
	// How far each pointer stands out from its side of the item.
	protected float tweenDist = 0.1f;
	protected bool hasDoneDelayedStart;
	protected bool isEnabled;

	// The stick moves the highlight once each time it leaves the centre.
	private DirectionChange heldDirection;

	// The framework is modal: of the live selectors, the last to wake or resume that is neither
	// paused nor hidden takes the keys, so one under a window or overlay waits until that closes.
	private static readonly List<MenuSelector> live = new List<MenuSelector>();
	// The window this selector belongs to, if any: its first highlight waits until it has opened.
	private Window2 window;

	protected virtual void Awake()
	{
		points = new List<MenuSelectorPoint>(GetComponentsInChildren<MenuSelectorPoint>());
		activeLayer = LayerMask.NameToLayer("UI");
		isEnabled = true;
		live.Add(this);
		for (Transform t = transform; t != null && window == null; t = t.parent)
		{
			window = t.GetComponent<Window2>();
		}
	}

	void OnDestroy()
	{
		live.Remove(this);
	}

	private bool HasKeys()
	{
		for (int i = live.Count - 1; i >= 0; i--)
		{
			if (live[i].isEnabled && live[i].enabled && live[i].gameObject.activeInHierarchy)
			{
				return live[i] == this;
			}
		}
		return false;
	}

	/// <summary>Highlights the first active item, once the window has opened.</summary>
	protected virtual void DoDelayedStart()
	{
		hasDoneDelayedStart = true;
		foreach (MenuSelectorPoint point in points)
		{
			if (point.IsActive())
			{
				ChangePoint(point);
				break;
			}
		}
	}

	void Update()
	{
		if (!HasKeys())
		{
			return;
		}
		if (!hasDoneDelayedStart)
		{
			if (window != null && window.state != WindowState.OPEN)
			{
				return;
			}
			DoDelayedStart();
			if (!isEnabled)
			{
				return;
			}
		}

		UpdateDirection();

		if (Input.GetKeyUp(KeyCode.JoystickButton4) && onChangeShoulderDirection != null)
		{
			onChangeShoulderDirection(global::DirectionChange.LEFT);
		}
		if (Input.GetKeyUp(KeyCode.JoystickButton5) && onChangeShoulderDirection != null)
		{
			onChangeShoulderDirection(global::DirectionChange.RIGHT);
		}
		if ((Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.JoystickButton0)) && currentPoint != null && currentPoint.IsActive() && onSelectMenuItem != null)
		{
			onSelectMenuItem(currentPoint.id);
		}
	}

	protected virtual void UpdateDirection()
	{
		float x = Input.GetAxis("Horizontal");
		float y = Input.GetAxis("Vertical");
		DirectionChange direction = DirectionChange.NONE;
		if (x > 0.5f)
		{
			direction = DirectionChange.RIGHT;
		}
		else if (x < -0.5f)
		{
			direction = DirectionChange.LEFT;
		}
		else if (y > 0.5f)
		{
			direction = DirectionChange.UP;
		}
		else if (y < -0.5f)
		{
			direction = DirectionChange.DOWN;
		}
		directionChange = direction != heldDirection ? direction : DirectionChange.NONE;
		heldDirection = direction;
	}

	public MenuSelectorPoint GetPointById(string id)
	{
		foreach (MenuSelectorPoint point in points)
		{
			if (point.id == id)
			{
				return point;
			}
		}
		return null;
	}

	public void ChangePoint(string id)
	{
		ChangePoint(GetPointById(id));
	}

	/// <summary>Moves the highlight and its pointers to the item; an unknown item changes nothing.</summary>
	public void ChangePoint(MenuSelectorPoint point)
	{
		if (point == null)
		{
			return;
		}
		currentPoint = point;
		ShowPointers(isEnabled);
	}

	/// <summary>Stops reading keys and stick, keeping the pointers in view.</summary>
	public void Pause()
	{
		Pause(false);
	}

	public void Pause(bool hidePointers)
	{
		isEnabled = false;
		if (hidePointers)
		{
			ShowPointers(false);
		}
	}

	public void Resume()
	{
		isEnabled = true;
		live.Remove(this);
		live.Add(this);
		heldDirection = DirectionChange.NONE;
		ShowPointers(true);
	}

	private void ShowPointers(bool show)
	{
		bool hasPoint = currentPoint != null;
		Place(leftPointer, show && hasPoint && currentPoint.type != MenuSelectorPointType.RIGHT && currentPoint.type != MenuSelectorPointType.NONE, hasPoint ? currentPoint.leftPos : null, -tweenDist);
		Place(rightPointer, show && hasPoint && currentPoint.type != MenuSelectorPointType.LEFT && currentPoint.type != MenuSelectorPointType.NONE, hasPoint ? currentPoint.rightPos : null, tweenDist);
	}

	private void Place(GameObject pointer, bool show, GameObject pos, float offset)
	{
		if (pointer == null)
		{
			return;
		}
		pointer.SetActive(show);
		if (show)
		{
			pointer.layer = activeLayer;
			Transform at = pos != null ? pos.transform : currentPoint.transform;
			pointer.transform.position = at.position + new Vector3(offset, 0, 0);
		}
	}
}
