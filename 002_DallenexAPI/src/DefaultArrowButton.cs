/*
 * Arrow button that sinks while pressed and, while highlighted, slides back and forth with iTween.
 * Start caches the rest positions and colour that a release and Unhighlight restore, so both rely
 * on Start having run.
 */
using UnityEngine;

public class DefaultArrowButton : MonoBehaviour 
{
	private InputElement inputElement;
	public GameObject main;
	private Vector3 origPos;
	private Vector3 origPosOverall;
	public tk2dSprite mainArrow;
	private Color origCol;

	// Use this for initialization
	private void Start () 
	{
		origPos = main.transform.localPosition;
		origPosOverall = this.transform.localPosition;
		mainArrow = main.GetComponent<tk2dSprite>();
		origCol = mainArrow.color;
		
		inputElement = GetComponent<InputElement>();
		if (inputElement != null) {
			inputElement.inputAction += OnInputAction;
		}
	}
	
	private void OnDestroy()
	{
		if (inputElement != null) {
			inputElement.inputAction -= OnInputAction;
		}
	}
	
	private void OnInputAction(InputElement  target,  InputElement.InputAction  action,  IInput input)
	{
		if ( action == InputElement.InputAction.UP ) {
			main.transform.localPosition = origPos;
		}
		else if (action == InputElement.InputAction.DOWN ) {
			// While pressed, the arrow sits 0.1 right of and 0.2 below its rest position.
			main.transform.localPosition = new Vector3(origPos.x+0.1f, origPos.y-0.2f, origPos.z);
		}
	}

	public void Highlight() {
		mainArrow.color = Color.white;

		Vector3 p = origPosOverall;
		p.x -= 0.8f;

		// Ping-pongs between the rest position and 0.8 units to the left, each leg taking 0.8
		// seconds, until Unhighlight stops it.
		iTween.MoveTo(this.gameObject, iTween.Hash(
			"time", 0.8f, 
			"islocal", true, 
			"position", p, 
			"looptype", iTween.LoopType.pingPong,
			"easetype", iTween.EaseType.easeOutSine) );
	}
	public void Unhighlight() {
		mainArrow.color = origCol;
		iTween.Stop(this.gameObject);
		// Stopping the tween leaves the button wherever it was mid-slide, so the rest position is
		// put back by hand.
		this.gameObject.transform.localPosition = origPosOverall;
	}
}
