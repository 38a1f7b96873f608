/*
 * Fills a leaderboard row from a Score: rank and score go through ThousandSeperate, the
 * presentable username is shown, and the user's Facebook id is kept on the row.
 */
using UnityEngine;

/// <summary>
/// One row of a leaderboard.
/// </summary>
public class LeaderboardLabel : MonoBehaviour {
	public tk2dTextMesh rankText;
	public tk2dTextMesh usernameText;
	public tk2dTextMesh scoreText;
	public string facebookID;

	public void SetDetails(DallenexAPI.Score score) {
		facebookID = score.user.facebookID;
		rankText.text = score.rank.ThousandSeperate();
		rankText.Commit();
		usernameText.text = score.user.GetPresentableName();
		usernameText.Commit();
		scoreText.text = score.score.ThousandSeperate();
		scoreText.Commit();
	}
}
