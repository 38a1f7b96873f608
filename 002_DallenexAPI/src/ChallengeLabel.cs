/*
 * Fills a challenge row: it stores the ghost, shows its user's presentable name and the given
 * reward text, and commits each tk2d text mesh after setting it.
 */
using UnityEngine;

/// <summary>
/// One ghost of the challenge list.
/// </summary>
public class ChallengeLabel : MonoBehaviour {
	public tk2dTextMesh usernameText;
	public tk2dTextMesh rewardText;
	public DallenexAPI.Ghost ghost;

	public void SetDetails(DallenexAPI.Ghost ghost, string rewardText) {
		this.ghost = ghost;
		usernameText.text = ghost.user.GetPresentableName();
		usernameText.Commit();
		this.rewardText.text = rewardText;
		this.rewardText.Commit();
	}
}
