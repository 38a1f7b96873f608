/*
 * Shifts a tk2d sprite while its input element is pressed and restores it on release, and listens
 * for input only while enabled. UP restores the sprite and calls the overridable Select hook,
 * while OUT restores it without selecting, so dragging off cancels the press.
 */
using UnityEngine;

public class DefaultSpriteButton : MonoBehaviour
{
	public InputElement inputElement;

	public tk2dSprite mainSprite;

	protected Vector3 origPos;

	protected Vector3 downPos;

	public virtual void Start()
	{
		origPos = mainSprite.transform.localPosition;
		// The pressed offset moves the sprite right and down, for example (1, 2, 0) becomes (1.1,
		// 1.9, 0).
		downPos = new Vector3(origPos.x + 0.1f, origPos.y - 0.1f, origPos.z);
		if (inputElement == null)
		{
			// Falls back to an InputElement on the same object.
			inputElement = GetComponent<InputElement>();
		}
	}

	private void OnEnable()
	{
		if (inputElement != null)
		{
			inputElement.inputAction += OnInputAction;
		}
	}

	private void OnDisable()
	{
		if (inputElement != null)
		{
			inputElement.inputAction -= OnInputAction;
		}
	}

	private void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
	{
		switch (action)
		{
		case InputElement.InputAction.UP:
		case InputElement.InputAction.OUT:
			mainSprite.transform.localPosition = origPos;
			if (action == InputElement.InputAction.UP)
			{
				Select();
			}
			break;
		case InputElement.InputAction.DOWN:
			mainSprite.transform.localPosition = downPos;
			break;
		}
	}

	protected virtual void Select()
	{
	}
}
