/*
 * Fills one player's line on a result screen from six string fields: result text, guest flag ("1"
 * means guest), rank id, user name, points and kill points. The name colour comes from the rank
 * band, and guests get fixed colours and no rank icon.
 */
using UnityEngine;

public class DallenexResultPlayerPanel : MonoBehaviour
{
	public tk2dTextMesh resultLabel;
	public tk2dTextMesh nameLabel;
	public tk2dTextMesh pointsLabel;
	public tk2dTextMesh killLabel;
	public tk2dTextMesh killPointsLabel;

	public tk2dSprite rankIcon;

	Color guestCol1 = new Color(244f/255f,221/255f,187f/255f);
	Color guestCol2 = new Color(107f/255f,85f/255f,37f/255f);

	public void PopulatePlayer(string[] data)
	{
		gameObject.SetActive( true );
		string resultText = data[0];
		bool isGuest = (data[1] == "1");
		int rankId = -1;
		// int.TryParse sets the output to 0 on failure, so an unreadable field gives 0, not the -1
		// set above.
		int.TryParse(data[2], out rankId);
		string userName = data[3];
		int points = 0;
		int.TryParse(data[4], out points);
		int killPoints = 0;
		int.TryParse(data[5], out killPoints);

		Rank rank = null;
		if (isGuest)
		{
			nameLabel.color = guestCol1;
			nameLabel.color2 = guestCol2;
		}
		else
		{
			rank = Jungle.GetInstance().GetRankLevel(rankId);
			// Three name colour bands: rank ids up to 4, 5 to 7, and 8 or more.
			if (rank.id <= 4)
			{
				nameLabel.color = Rank.rank1Col1;
				nameLabel.color2 = Rank.rank1Col2;
			}
			else if (rank.id <= 7)
			{
				nameLabel.color = Rank.rank2Col1;
				nameLabel.color2 = Rank.rank2Col2;
			}
			else
			{
				nameLabel.color = Rank.rank3Col1;
				nameLabel.color2 = Rank.rank3Col2;
			}
		}

		resultLabel.text = resultText.ToUpper();
		// Negative points keep the label's existing colour; zero or more turn it white.
		if (points >= 0)
		{
			resultLabel.color = Color.white;
		}
		resultLabel.Commit();

		nameLabel.text = userName.ToUpper();
		nameLabel.Commit();

		// Example: 12 shows "+ 12", and -5 shows " -5".
		pointsLabel.text = (points >= 0 ? "+ " : " ") + points;
		pointsLabel.Commit();

		// The kill row appears only for positive kill points.
		if (killPoints > 0) {
			killLabel.gameObject.SetActive(true);
			killPointsLabel.gameObject.SetActive (true);
			killPointsLabel.text = "+" + killPoints;
			killPointsLabel.Commit();
		} else {
			killLabel.gameObject.SetActive(false);
			killPointsLabel.gameObject.SetActive (false);
		}

		if (isGuest) {
			rankIcon.gameObject.SetActive (false);
		} else {
			rankIcon.spriteId = rankIcon.GetSpriteIdByName("Rank_" + rank.id );
		}
	}
}
