using UnityEngine;

public class RawplotImpression : RawPlotBehaviour
{
	#region RawPlotBehaviour
	
	/// <summary>
	/// Fires once the definition is valid, so an impression is reported at most once per component.
	/// </summary>
	protected override void OnGotValidDefintion()
	{
		base.OnGotValidDefintion();
		
		// track the rawplot object
		Rawplot.Track( definition );
		
		// remove this behavior, kill it
		Destroy( this );
	}
	
	#endregion
	
}
