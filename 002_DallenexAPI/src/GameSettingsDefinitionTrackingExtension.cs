/*
 * Finds a tracking definition by exact name in the settings' "tracking" list and stores the first
 * match in the ref argument.
 */
using UnityEngine;
using System.Collections.Generic;

public static class GameSettingsDefinitionTrackingExtension
{
	public static bool GetRawplotItem( this GameSettingsDefinition settings, ref RawplotItem definition, string name )
	{
		List<RawplotItemDefinition> definitions = new List<RawplotItemDefinition>();
		if( !settings.data.Get<RawplotItemDefinition>( "tracking", ref definitions ) )
		{
			return false;
		}
		
		foreach( RawplotItemDefinition def in definitions )
		{
			if( def.name == name )
			{
				definition = def;
				return true;
			}
		}
		
		// Also false when no entry matches, leaving definition unchanged.
		return false;
	}
}
