using UnityEngine;

/// <summary>
/// A part of the screen that takes touches and clicks. The CameraInputHandler of the camera that
/// sees it finds it under the pointer by its collider and hands it each step of the touch through
/// inputAction.
/// </summary>
[RequireComponent(typeof(Collider))]
public class InputElement : MonoBehaviour
{
	/// <summary>
	/// DOWN, SELECT_MOUSEDOWN and PRESS when the pointer goes down on the element; MOVE while it moves
	/// and OUT when it leaves; UP when it is lifted over the element, followed by CLICK, TAP, SELECT
	/// and CONFIRM if the touch still counts as a click; RELEASE when it is lifted anywhere.
	/// </summary>
	public enum InputAction
	{
		DOWN,
		UP,
		MOVE,
		OUT,
		PRESS,
		RELEASE,
		CLICK,
		TAP,
		SELECT,
		SELECT_MOUSEDOWN,
		CONFIRM
	}

	public delegate void OnInputAction(InputElement element, InputAction action, IInput input);

	public OnInputAction inputAction;

	public void SendAction(InputAction action, IInput input)
	{
		if (inputAction != null)
		{
			inputAction(this, action, input);
		}
	}
}
