/*
 * Base button that nudges its label and any extra transforms while pressed and restores them when
 * the press ends. A release calls the virtual Select, which subclasses override to add their own
 * behaviour.
 */
using UnityEngine;

public class DefaultButton : MonoBehaviour {
	public InputElement inputElement;
	public tk2dTextMesh mainText;
	public Transform[] mainTransforms;

	protected Vector3 origPos;
	protected Vector3 downPos;
	protected Vector3[] origPoss;
	protected Vector3[] downPoss;
	
	/// <summary>
	/// Subclasses that override Start must call this version, because OnInputAction reads the
	/// position arrays built here.
	/// </summary>
	public virtual void Start () {
		if (mainText != null) {
			origPos = mainText.transform.localPosition;
			downPos = new Vector3(origPos.x+0.1f, origPos.y-0.1f, origPos.z);
		}

		if (mainTransforms != null) {
			origPoss = new Vector3[mainTransforms.Length];
			downPoss = new Vector3[mainTransforms.Length];
			for ( int i = 0; i < mainTransforms.Length; ++i )
			{
				origPoss[i] = mainTransforms[i].localPosition;
				downPoss[i] = new Vector3(origPoss[i].x+0.1f, origPoss[i].y-0.1f, origPoss[i].z);
			}
		}

		// sometimes the InputElement is not set in the inspector, so let's try to load it on Start().
		if (inputElement == null) {
			// Unity calls OnEnable before Start, so an element found here is subscribed only at
			// the next OnEnable.
			inputElement = GetComponent<InputElement> ();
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

	private void OnInputAction(InputElement  target,  InputElement.InputAction  action,  IInput input)
	{
		// OUT, the pointer leaving, puts positions back like a release but does not select.
		if ( action == InputElement.InputAction.UP || action == InputElement.InputAction.OUT) {

			if (mainText != null) {
				mainText.transform.localPosition = origPos;
			}

			if (mainTransforms != null) {
				for ( int j = 0; j < mainTransforms.Length; ++j ){
					mainTransforms[j].localPosition = origPoss[j];
				}
			}
			
			if (action == InputElement.InputAction.UP) {
				Select ();
			}
		}
		else if (action == InputElement.InputAction.DOWN ) {
			if (mainText != null) {
				mainText.transform.localPosition = downPos;
			}

			if (mainTransforms != null) {
				for ( int j = 0; j < mainTransforms.Length; ++j ){
					mainTransforms[j].localPosition = downPoss[j];
				}
			}
		}
	}

	// To be overrided
	public virtual void Select() {
		// Plays the clip of the AudioSource on this object, if it has one, through the shared
		// sound manager.
		if (audio != null) {
			GlobalSoundManager.GetInstance().PlayClip(audio.clip);
		}
	}
}
