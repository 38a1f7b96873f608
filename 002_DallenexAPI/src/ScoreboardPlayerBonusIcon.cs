using UnityEngine;

/// <summary>
/// One bonus on a scoreboard row: its icon and the turns it has left.
/// </summary>
public class ScoreboardPlayerBonusIcon : MonoBehaviour
{
	public tk2dSprite icon;
	public tk2dTextMesh turnsLabel;

	public void UpdateBonus(TurnBonus bonus)
	{
		icon.spriteId = icon.GetSpriteIdByName(bonus.nameCode);
		turnsLabel.text = bonus.turnsLeft.ToString();
		turnsLabel.Commit();
	}
}
