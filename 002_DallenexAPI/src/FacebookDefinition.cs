/*
 * Holds the texts and link used when posting or sending a request, fills them from JSON field by
 * field, and is read out of game settings by an extension that loads it from the settings' data.
 */
using System;

[Serializable]
public class FacebookDefinition : IJSONEntity
{
	public string postToWallText = "Check out this AWESOME game!";
	public string link = "http://www.freegames.example";
	public string name = "Playhub";
	public string description = "This is sooo cool";
	public string caption = "Playhub - Free games";
	public string requestText = "Check this out";

	public void PopulateFromJSON(JSONWrapper json)
	{
		json.Get("postToWallText", ref this.postToWallText);
		json.Get("link", ref this.link);
		json.Get("name", ref this.name);
		json.Get("description", ref this.description);
		json.Get("caption", ref this.caption);
		json.Get("requestText", ref this.requestText);
	}
}

public static class GameSettingsDefinitionFacebookExtension
{
	public static FacebookDefinition GetFacebookDefinition(this GameSettingsDefinition settings)
	{
		FacebookDefinition definition = new FacebookDefinition();
		// Get receives a freshly built instance by reference, so it may fill that object or
		// replace it.
		settings.data.Get<FacebookDefinition>("facebookDefinition", ref definition);
		return definition;
	}
}
