using UnityEngine;

/// <summary>
/// Sits on a camera and turns the pointer into IInputs: each step of a touch goes to the
/// InputElement the camera sees under the pointer (the one it went down on), and to this handler's
/// own inputAction, with this handler as the element, for screen-wide listeners.
/// </summary>
[RequireComponent(typeof(Camera))]
public class CameraInputHandler : InputElement
{
	TouchInput current;
	InputElement pressed;
	bool isOver;

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			TouchInput touch = current = new TouchInput(this, 0, Input.mousePosition);
			pressed = ElementUnderPointer();
			isOver = pressed != null;
			Send(pressed, InputAction.DOWN, touch);
			Send(pressed, InputAction.SELECT_MOUSEDOWN, touch);
			Send(pressed, InputAction.PRESS, touch);
		}
		else if (current != null)
		{
			TouchInput touch = current;
			touch.Update();
			if (touch.DeltaMovement().magnitude > 0)
			{
				Send(isOver ? pressed : null, InputAction.MOVE, touch);
				if (isOver && ElementUnderPointer() != pressed)
				{
					isOver = false;
					Send(pressed, InputAction.OUT, touch);
				}
			}
			if (!Input.GetMouseButton(0))
			{
				InputElement over = isOver ? pressed : null;
				Send(over, InputAction.UP, touch);
				if (touch.IsConsideredClick())
				{
					Send(over, InputAction.CLICK, touch);
					Send(over, InputAction.TAP, touch);
					Send(over, InputAction.SELECT, touch);
					Send(over, InputAction.CONFIRM, touch);
				}
				Send(pressed, InputAction.RELEASE, touch);
				current = null;
				pressed = null;
			}
		}
	}

	/// <summary>Forgets the touch under way; its element hears nothing more of it.</summary>
	public void ClearInputs()
	{
		current = null;
		pressed = null;
	}

	InputElement ElementUnderPointer()
	{
		RaycastHit hit;
		if (Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out hit, camera.farClipPlane, camera.cullingMask))
		{
			return hit.collider.GetComponent<InputElement>();
		}
		return null;
	}

	void Send(InputElement element, InputAction action, IInput input)
	{
		// A disabled element gets no touch, as it gets no key.
		if (element != null && element != this && element.enabled)
		{
			element.SendAction(action, input);
		}
		SendAction(action, input);
	}
}
