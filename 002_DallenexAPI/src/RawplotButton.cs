using UnityEngine;

[RequireComponent( typeof( InputElement ) )]
public class RawplotButton : RawPlotBehaviour
{
	// button input
	InputElement input;
	
	private void Awake()
	{
		input = GetComponent<InputElement>();
	}
	
	protected override void OnEnable()
	{
		base.OnEnable();
		
		// Subscribed in OnEnable and removed in OnDisable so a disabled button never reports a
		// tap.
		input.inputAction += HandleInputAction;
	}
	
	private void HandleInputAction( InputElement element, InputElement.InputAction action, IInput input )
	{
		// track when we've tapped the button
		if( action == InputElement.InputAction.TAP )
		{
			// Tracking happens only on a tap; other input actions leave the button armed.
			Rawplot.Track( definition );
			
			// remove the logic, lets not reuse this behaviour
			Destroy( this );
		}
	}
	
	protected override void OnDisable()
	{
		base.OnDisable();
		
		input.inputAction -= HandleInputAction;
	}
	
}
