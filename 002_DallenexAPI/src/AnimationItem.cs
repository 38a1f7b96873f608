using System;

/// <summary>
/// A victory dance; animName is the clip's name after the monkey's name and "@".
/// </summary>
[Serializable]
public class AnimationItem : CustomisableItem
{
	public string animName;
}
