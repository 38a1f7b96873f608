/*
 * Maps each monkey event to its own clip and plays it through the shared GlobalSoundManager
 * instance.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// A monkey's voice: each event plays its clip through the global sound switch.
/// </summary>
public class MonkeySoundManager : MonoBehaviour
{
	public AudioClip celebrate;
	public AudioClip celebrateShort;
	public AudioClip die;
	public AudioClip jump;
	public AudioClip knockback;
	public AudioClip laugh;
	public AudioClip punched;

	public void OnCelebrate() { PlayClip(celebrate); }
	public void OnCelebrateShort() { PlayClip(celebrateShort); }
	public void OnDie() { PlayClip(die); }
	public void OnKnockback() { PlayClip(knockback); }
	public void OnLaugh() { PlayClip(laugh); }
	public void OnPunched() { PlayClip(punched); }

	/// <summary>
	/// The clip plays only when the returned enumerator is first advanced, for example by
	/// StartCoroutine; calling OnJump alone plays nothing.
	/// </summary>
	public IEnumerator OnJump()
	{
		PlayClip(jump);
		yield break;
	}

	public void PlayClip(AudioClip clip)
	{
		GlobalSoundManager.GetInstance().PlayClip(clip);
	}
}
