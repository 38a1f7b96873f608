using UnityEngine;

/// <summary>
/// A monkey's eyes and mouth. An expression can be shown at once or queued for later; each change
/// is mirrored on copyFace (the head on the scoreboard). The default eyes and mouth can be hidden
/// by clothing that covers them.
/// </summary>
public class MonkeyFace : MonoBehaviour
{
	public MonkeyFaceFeature leftEye;
	public MonkeyFaceFeature rightEye;
	public MonkeyFaceFeature mouth;
	public MonkeyFace copyFace;

	private EyeType currentEyes = EyeType.DEFAULT;
	private MouthType currentMouth = MouthType.DEFAULT;
	private MonkeyFaceExpression queuedExpression;
	private bool isDefaultEyesShown = true;
	private bool isDefaultMouthShown = true;

	public void ChangeExpression(EyeType eyes, MouthType mouth)
	{
		ChangeEyes(eyes);
		ChangeMouth(mouth);
	}

	public void ChangeEyes(EyeType eyes)
	{
		currentEyes = eyes;
		if (copyFace != null) copyFace.ChangeEyes(eyes);
	}

	public void ChangeMouth(MouthType mouth)
	{
		currentMouth = mouth;
		if (copyFace != null) copyFace.ChangeMouth(mouth);
	}

	public void QueueExpression(EyeType eyes, MouthType mouth)
	{
		queuedExpression = new MonkeyFaceExpression(eyes, mouth);
	}

	public void ShowQueuedExpression()
	{
		if (queuedExpression != null)
		{
			ChangeExpression(queuedExpression.eyes, queuedExpression.mouth);
			queuedExpression = null;
		}
	}

	public void ResetLook()
	{
		queuedExpression = null;
		ChangeExpression(EyeType.DEFAULT, MouthType.DEFAULT);
		ToggleEyes(isDefaultEyesShown);
		ToggleMouth(isDefaultMouthShown);
	}

	public void SetDefaultEyes(bool isShown)
	{
		isDefaultEyesShown = isShown;
		ToggleEyes(isShown);
	}

	public void SetDefaultMouth(bool isShown)
	{
		isDefaultMouthShown = isShown;
		ToggleMouth(isShown);
	}

	public void ToggleEyes(bool visible)
	{
		leftEye.target.SetActive(visible);
		rightEye.target.SetActive(visible);
	}

	public void ToggleMouth(bool visible)
	{
		mouth.target.SetActive(visible);
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
