/*
 * Finds the first alert group whose name matches exactly in the settings' alerts data. The alert
 * argument is set only on a match; otherwise the method returns false.
 */
using System.Collections.Generic;

public static class GameSettingsDefinitionAlertExtension
{
	public static bool GetAlert( this GameSettingsDefinition settings, ref AlertGroupDefinition alert, string name )
	{
		List<AlertGroupDefinition> groups = new List<AlertGroupDefinition>();
		if( !settings.data.Get<AlertGroupDefinition>( "alerts", ref groups ) )
		{
			return false;
		}
		
		foreach( AlertGroupDefinition group in groups )
		{
			if( group.name == name )
			{
				alert = group;
				return true;
			}
		}
		
		return false;
	}
}
