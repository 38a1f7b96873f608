/// <summary>
/// One bonus action sent by the game server: data[0] is the user id, the rest the bonus values.
/// </summary>
public class ServerMoveData
{
	public string[] data;

	public ServerMoveData(string[] data)
	{
		this.data = data;
	}
}
