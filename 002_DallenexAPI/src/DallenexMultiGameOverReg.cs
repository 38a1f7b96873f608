/*
 * Shows a registered player's rating change at the end of a multiplayer game. Populate writes the
 * signed difference and looks up the current rank from the new rating. It treats the rankLevels
 * entry at the current rank's id as the next rank, and sets both icons and gradient-coloured
 * names. It then fills the progress bar by how far the new rating lies between the two ranks'
 * required scores.
 */
using System;
using UnityEngine;

public class DallenexMultiGameOverReg : MonoBehaviour
{

    public tk2dSprite rank1Icon;
    public tk2dSprite rank2Icon;

    public tk2dTextMesh rank1Label;
    public tk2dTextMesh rank2Label;

    public tk2dSprite dallenexIcon;
    public tk2dTextMesh dallenexAmountLabel;

    public UIMaskQuad progBar;

	public void Populate(int oldRating, int newRating)
	{
		Debug.Log("GameOver.Populate - oldRating:"+oldRating+", newRating:"+newRating);
		// For example, old 1200 and new 1150 give -50, shown as "- 50". No change shows "+ 0".
		int diffRating = newRating - oldRating;
		if (diffRating >= 0)
		{
			this.dallenexAmountLabel.text = "+ "+diffRating;
		}
		else
		{
			this.dallenexAmountLabel.text = "- "+Mathf.Abs(diffRating);
		}
        this.dallenexAmountLabel.Commit();

		Rank rankLevel = Jungle.GetInstance().GetRankLevel(newRating);
		// The current rank's id is used as the index into rankLevels for the rank shown as next.
		Rank nextRankLevel = GameSettings.instance.definition.rankLevels[rankLevel.id];

		rank1Icon.spriteId = rank1Icon.GetSpriteIdByName("Rank_"+rankLevel.id);
		// When the next rank is final, only its icon is hidden. Its label and the bar are still
		// filled below.
		if (nextRankLevel.isFinalRank == true)
		{
		    rank2Icon.gameObject.SetActive(false);
		}
		else
		{
		    rank2Icon.spriteId = rank2Icon.GetSpriteIdByName("Rank_"+nextRankLevel.id);
		}

		rank1Label.text = rankLevel.name.ToUpper();
        rank1Label.useGradient = true;
		// Ids 1–4, 5–7 and 8 upward map to Rank's three colour pairs. For example, id 6 gets
		// rank2Col1/rank2Col2.
		if (rankLevel.id <= 4)
		{
			rank1Label.color = Rank.rank1Col1;
			rank1Label.color2 = Rank.rank1Col2;
		}
		else if (rankLevel.id <= 7)
		{
			rank1Label.color = Rank.rank2Col1;
			rank1Label.color2 = Rank.rank2Col2;
		}
		else
		{
			rank1Label.color = Rank.rank3Col1;
			rank1Label.color2 = Rank.rank3Col2;
		}
        rank1Label.Commit();

		rank2Label.text = nextRankLevel.name.ToUpper();
        rank2Label.useGradient = true;
		if (nextRankLevel.id <= 4)
		{
			rank2Label.color = Rank.rank1Col1;
			rank2Label.color2 = Rank.rank1Col2;
		}
		else if (nextRankLevel.id <= 7)
		{
			rank2Label.color = Rank.rank2Col1;
			rank2Label.color2 = Rank.rank2Col2;
		}
		else
		{
			rank2Label.color = Rank.rank3Col1;
			rank2Label.color2 = Rank.rank3Col2;
		}
		rank2Label.Commit();

        // Multiplying by 1f forces float division, since integer division would round down to 0.
        // For example, required scores of 1000 and 1500 with a rating of 1250 give 250/500 = 0.5.
        // A rating exactly at the threshold gives 0, which is raised to the 0.01 floor.
        float barPer = (newRating - rankLevel.requiredScore) *1f / (nextRankLevel.requiredScore - rankLevel.requiredScore);
        Debug.Log ("---barPer:"+barPer);
        if (barPer < 0.01f) barPer = 0.01f;
        progBar.UpdateValue(barPer);
}
}
