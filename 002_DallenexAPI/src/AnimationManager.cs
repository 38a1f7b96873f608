using UnityEngine;

/// <summary>
/// Plays a monkey's clips one at a time. isAnimating holds while a clip plays; when it ends the
/// queued expression shows, the monkey goes back to its idle if isReturnToIdle, and
/// OnAnimComplete is posted. With idles enabled, the idle restarts every few seconds.
/// </summary>
[RequireComponent(typeof(Animation))]
public class AnimationManager : MonoBehaviour
{
	public bool isAnimating;
	public bool isReturnToIdle = true;
	public MonkeyFaceExpression postAnimExpression;

	private string currentAnim = string.Empty;
	private bool isIdling;
	private float minIdleDelay;
	private float maxIdleDelay;
	private float nextIdleTime;

	public void InitAnims(int monkeyType)
	{
		PlayIdle();
	}

	/// <summary>Registers a victory dance under the name after "@", and plays it at once if isPlay.</summary>
	public void AddVictoryAnim(int id, AnimationClip clip, bool isPlay)
	{
		if (clip == null) return;
		string animName = clip.name.Substring(clip.name.IndexOf('@') + 1);
		animation.AddClip(clip, animName);
		if (isPlay) PlayAnim(animName);
	}

	public void PlayAnim(string name)
	{
		currentAnim = name;
		isAnimating = true;
		animation.Play(name);
	}

	public void EnableIdles(float minDelay, float maxDelay)
	{
		isIdling = true;
		minIdleDelay = minDelay;
		maxIdleDelay = maxDelay;
		nextIdleTime = Time.time + Random.Range(minDelay, maxDelay);
	}

	public void StartIdleAnims(int minDelay, int maxDelay)
	{
		EnableIdles(minDelay, maxDelay);
	}

	public void DisableIdles()
	{
		isIdling = false;
	}

	public void DoIdle(float t)
	{
		animation["Idle"].time = t;
		PlayIdle();
	}

	private void PlayIdle()
	{
		currentAnim = "Idle";
		animation.Play("Idle");
	}

	void Update()
	{
		if (isAnimating && !animation.IsPlaying(currentAnim))
		{
			isAnimating = false;
			if (postAnimExpression != null)
			{
				GetComponent<BMonkey>().face.ChangeExpression(postAnimExpression.eyes, postAnimExpression.mouth);
				postAnimExpression = null;
			}
			if (isReturnToIdle) PlayIdle();
			Messenger.postMessage(GameMessageType.OnAnimComplete);
		}
		else if (!isAnimating && isIdling && Time.time >= nextIdleTime)
		{
			PlayIdle();
			nextIdleTime = Time.time + Random.Range(minIdleDelay, maxIdleDelay);
		}
	}
}
