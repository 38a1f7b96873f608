/*
 * Fills a PvP row: it stores the match, shows the other side's presentable name and the reward
 * text, and commits each text mesh.
 */
using UnityEngine;

/// <summary>
/// One match of the PvP list.
/// </summary>
public class PvPLabel : MonoBehaviour {
	public tk2dTextMesh usernameText;
	public tk2dTextMesh rewardText;
	public DallenexAPI.PvP pvp;

	public void SetDetails(DallenexAPI.PvP pvp, string rewardText) {
		this.pvp = pvp;
		usernameText.text = pvp.theirGhost.user.GetPresentableName();
		usernameText.Commit();
		this.rewardText.text = rewardText;
		this.rewardText.Commit();
	}
}
