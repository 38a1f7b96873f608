using UnityEngine;

public class RawplotItemDefinition : RawplotItem
{
	/// <summary>
	/// Stays empty when the JSON has no "name", so lookups by name will not match it.
	/// </summary>
	public string name = string.Empty;
	
	#region IJSONEntity
	
	public override void PopulateFromJSON( JSONWrapper json )
	{
		base.PopulateFromJSON( json );
		
		// and also read the string id
		json.Get( "name", ref name );
	}
	
	#endregion
}
