/// <summary>
/// A pair of eyes and mouth to show together.
/// </summary>
public class MonkeyFaceExpression
{
	public EyeType eyes;
	public MouthType mouth;

	public MonkeyFaceExpression(EyeType eyes, MouthType mouth)
	{
		this.eyes = eyes;
		this.mouth = mouth;
	}
}
