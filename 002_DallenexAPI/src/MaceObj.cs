using UnityEngine;

/// <summary>
/// The mace a monkey holds; it plays its own clips as it is drawn and swung.
/// </summary>
public class MaceObj : MonoBehaviour
{
	public void Unsheath()
	{
		if (animation != null) animation.Play();
	}

	public void Strike()
	{
		if (animation != null) animation.Play();
	}
}
