/*
 * Single-line text field drawn with a tk2d text mesh. A press on its element starts editing, which
 * stops the sibling fields and opens the touch keyboard. Editing stops on a press seen by the
 * overlay camera, on the element's OUT action, on Enter, on Tab, or when the keyboard is done.
 * While editing, Update folds typed characters into inputText, redraws it with a blinking caret
 * and cuts it to maxLength. Stopping validates the text and puts back the default text from Start
 * if it fails. Awake reads DallenexOverlay.mainCamera, so the overlay must be initialised first.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class DallenexUITextField : MonoBehaviour {
	/// <summary>
	/// direction is -1 when Shift is held with Tab, otherwise 1.
	/// </summary>
	public delegate void OnAdvance(DallenexUITextField targetField, int direction);
	public event OnAdvance advance;
	
	public delegate void OnSubmit();
	public event OnSubmit submit;
	
	// forces manual entry. Validation not guareenteed
	public bool forceAlphaNumeric = false;
	
	public enum ValidationType {
		TEXT,
		PASSWORD,
		NUMERIC,
	}
	public ValidationType type = ValidationType.TEXT;
	
	public InputElement input;
	public tk2dTextMesh textMesh;

	private CameraInputHandler inputCamera;
	private bool isEditing = false;
	private TouchScreenKeyboard keyboard;
	
	public int minLength = 3;
	public int maxDisplayLength = 45;
	public int maxLength = 45;
	
	private string inputText = string.Empty;
	/// <summary>
	/// Taken from the mesh at Start. It serves as both the placeholder and the fallback after
	/// failed validation.
	/// </summary>
	private string defaultText = string.Empty;
	
	void Awake () {
		inputCamera = DallenexOverlay.mainCamera;
	}
	
	void Start() {
		inputText = defaultText = textMesh.text;
	}

	void Reset() {
		input = GetComponent<InputElement>();
		textMesh = GetComponentInChildren<tk2dTextMesh>();
	}
	
	void Update ()
	{
		// A touch keyboard that reports done ends editing without any key event.
		if (keyboard != null && keyboard.done) {
			StopInput ();
		}

		if (isEditing) {
			if (Input.GetKeyUp(KeyCode.Tab) ) {
				StopInput();
				if(advance != null) {
					advance(this, Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift) ? -1 : 1);
				}
			} else {
				// Input.inputString holds the characters typed this frame. In NUMERIC mode each
				// non-digit character is dropped.
				foreach (char c in Input.inputString) {
					if (c == "\b"[0]) {
						if (inputText.Length != 0) {
							inputText = inputText.Substring(0, inputText.Length - 1);
						}
					} else if ((c == "\n"[0]) || (c == "\r"[0])) {
						StopInput ();

						if (submit != null) {
							submit ();
						}

						return;
					} else if (c == "\t"[0]) {
						continue;
					} else { 
						inputText += (type == ValidationType.NUMERIC) ? new Regex("[^0-9]").Replace(c.ToString(), string.Empty) : c.ToString();
					}
				}

				// While a touch keyboard is open, its text replaces whatever was built from key
				// presses above.
				if (keyboard != null) {
					inputText = keyboard.text;
				}
				UpdateToInputText ();

				// The caret is added only to the displayed text and shows every other half second.
				// At Time.time 1.2 the value is 2 and the caret shows; at 1.7 it is 3 and the
				// caret is hidden.
				textMesh.text += ( ( (int)(Time.time * 2f) % 2 == 0) ? "|" : "");
				Restrict();
			}
		}
	}
	
	public string GetText () {
		return inputText;
	}
	
	void OnEnable() {
		input.inputAction += HandleInputInputAction;
		inputCamera.inputAction += HandleGlobalInputAction;
	}

	public void StartInput () {
		if(isEditing) {
			return;
		}
		// As a tap does, starting one field stops the others beside it.
		foreach (DallenexUITextField other in transform.parent.GetComponentsInChildren<DallenexUITextField>()) {
			if (other != this) other.StopInput();
		}
		isEditing = true;
		// The placeholder is cleared so typing does not append to it.
		if(inputText == defaultText) {
			inputText = string.Empty;
		}

		keyboard = TouchScreenKeyboard.Open(GetText(), type == ValidationType.NUMERIC ? TouchScreenKeyboardType.NumberPad : TouchScreenKeyboardType.Default);
	}
	
	private void UpdateToInputText () {
		if (forceAlphaNumeric) {
			string patternAlphanumericOnly = "[^0-9a-zA-Z ]";
			var rgx = new Regex(patternAlphanumericOnly);
			inputText = rgx.Replace(inputText, string.Empty);
		}
		
		// Only the last maxDisplayLength characters are shown. With 45 allowed and 50 typed,
		// characters 5 to 49 appear. Password mode shows one asterisk per character, up to the
		// same limit.
		if(inputText.Length > maxDisplayLength) {
			textMesh.text = inputText.Substring(inputText.Length - maxDisplayLength);
		} else {
			textMesh.text = inputText;
		}
		
		if(type == ValidationType.PASSWORD) {
			textMesh.text = string.Empty;
			for(int i = 0; i < inputText.Length && i < maxDisplayLength; i++) {
				textMesh.text += "*";
			}
		}
	}

	/// <summary>
	/// Keeps the first maxLength characters and redraws. The mesh is committed either way.
	/// </summary>
	public void Restrict() {
		if (inputText.Length > maxLength) {
			inputText = inputText.Substring (0, maxLength);
			UpdateToInputText ();
		}
		textMesh.Commit ();
	}
	
	/// <summary>
	/// Trims inputText in place as a side effect. Fails when the text is shorter than minLength,
	/// longer than maxLength, or equal to the default text.
	/// </summary>
	public bool Validate() {
		inputText = inputText.Trim();
		if(inputText.Length < minLength) {
			return false;
		}
		
		if(inputText.Length > maxLength) {
			return false;
		}
		
		if(inputText == defaultText) {
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Invalid text resets both the value and the display to the default. Dropping the keyboard
	/// reference stops Update from copying its text.
	/// </summary>
	private void StopInput() {
		if(!isEditing) {
			return;
		}

		isEditing = false;
		UpdateToInputText();
		Restrict ();
		
		if(!Validate()) {
			textMesh.text = inputText = defaultText;
			textMesh.Commit ();
		}
		
		keyboard = null;
	}
	
	private void HandleGlobalInputAction(InputElement element, InputElement.InputAction action, IInput input) {
		if(action == InputElement.InputAction.DOWN) {
			StopInput();
		}
	}
	
	private void HandleInputInputAction(InputElement element, InputElement.InputAction action, IInput input) {
		if(action == InputElement.InputAction.DOWN) {
			StartInput();
		} else if(action == InputElement.InputAction.OUT) {
			StopInput();
		}
	}
	
	void OnDisable() {
		input.inputAction -= HandleInputInputAction;
		inputCamera.inputAction -= HandleGlobalInputAction;
	}
}
