using UnityEngine;

/// <summary>
/// The shotgun a monkey holds; reloading plays its own clip.
/// </summary>
public class ShotgunObj : MonoBehaviour
{
	public void Reload()
	{
		if (animation != null) animation.Play();
	}
}
