using UnityEngine;

/// <summary>
/// The victory dances of one monkey, as a content pack holds them, with their clips.
/// </summary>
public class AnimationPack : MonoBehaviour
{
	public int characterId;
	public AnimationItem[] animations = new AnimationItem[0];
	public AnimationClip[] clips = new AnimationClip[0];
}
