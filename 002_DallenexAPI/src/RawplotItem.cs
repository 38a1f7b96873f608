/*
 * Holds one tracking interaction's campaign and interaction IDs, string and integer parameters, a
 * request url and an enabled flag, all read from JSON keys.
 */
using UnityEngine;
using System;

[Serializable]
public class RawplotItem : IJSONEntity
{
	/// <summary>
	/// -1 marks an unset ID, which IsValid rejects.
	/// </summary>
	public int campaignID = -1;
	public int interactionID = -1;
	
	// string parameters different for different interactions
	public string stringParamOne = string.Empty;
	public string stringParamTwo = string.Empty;
	public string stringParamThree = string.Empty;
	public string stringParamFour = string.Empty;
	public string stringParamFive = string.Empty;
	
	// int params
	public string intParamOne = "0";
	public string intParamTwo = "0";
	public string intParamThree = "0";
	public string intParamFour = "0";
	
	// request url
	public string url = string.Empty;
	
	// if not enabled, tracking should not continue
	public bool enabled = true;
	
	public RawplotItem()
	{
		
	}
	
	public bool IsValid()
	{
		// Usable only when both IDs are set and the item is enabled; for example, campaignID 5
		// with interactionID -1 gives false.
		return campaignID != -1 && interactionID != -1 && enabled;
	}
	
	#region IJSONEntity
	
	public virtual void PopulateFromJSON( JSONWrapper json )
	{
		json.Get( "campaignID", ref campaignID );
		json.Get( "interactionID", ref interactionID );
		
		// px1 to px5 fill the string slots, and px6 to px9 fill the integer slots, which are kept
		// as strings.
		json.Get( "px1", ref stringParamOne );
		json.Get( "px2", ref stringParamTwo );
		json.Get( "px3", ref stringParamThree );
		json.Get( "px4", ref stringParamFour );
		json.Get( "px5", ref stringParamFive );
		
		json.Get( "px6", ref intParamOne );
		json.Get( "px7", ref intParamTwo );
		json.Get( "px8", ref intParamThree );
		json.Get( "px9", ref intParamFour );
		
		json.Get( "enabled", ref enabled );
		json.Get( "url", ref url );
	}
	
	#endregion
}
