/// <summary>
/// What is fixed when the game is built: its version and the key its server requests are signed
/// with.
/// </summary>
public class BuildSettings
{
	public string version = "1.0";
	public string projectKey = "YOUR_PROJECT_KEY";
}
