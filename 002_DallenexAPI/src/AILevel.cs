using System;

/// <summary>
/// One entry of Jungle.aiLevels: how the computer players of a single-player challenge think.
/// Its index in aiLevels picks the reward in the settings' singleRewards.
/// </summary>
[Serializable]
public class AILevel
{
	public AIIntelligence intelligence;
}
