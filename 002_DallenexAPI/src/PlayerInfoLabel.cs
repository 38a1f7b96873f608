/*
 * Sets a player's name text, colours it by guest status or rank band, and then places a rank
 * sprite next to the name. The sprite's offset depends on monkey type and name length.
 */
using UnityEngine;

public class PlayerInfoLabel : MonoBehaviour
{
	public tk2dTextMesh nameLabel;
	public tk2dSprite rankIcon;

	MonkeyType monkeyType;

	Color guestCol1 = new Color(244.0f / 255.0f, 221.0f / 255.0f, 187.0f / 255.0f);
	Color guestCol2 = new Color(107.0f / 255.0f, 85.0f / 255.0f, 37.0f / 255.0f);

	public void SetName(string name, int rankId, bool isGuest, MonkeyType monkeyType)
	{
		// This is stored before SetRank, which reads it to choose the offset formula.
		this.monkeyType = monkeyType;

		nameLabel.text = name;

		// Guest colours win over rank. Otherwise rankId up to 4 uses the first band, 5 to 7 the
		// second, and anything higher the third. A rankId of -1 gets first-band colours.
		if(isGuest)
		{
			nameLabel.color = guestCol1;
			nameLabel.color2 = guestCol2;
		}
		else if(rankId <= 4)
		{
			nameLabel.color = Rank.rank1Col1;
			nameLabel.color2 = Rank.rank1Col2;
		}
		else if(rankId <= 7)
		{
			nameLabel.color = Rank.rank2Col1;
			nameLabel.color2 = Rank.rank2Col2;
		}
		else
		{
			nameLabel.color = Rank.rank3Col1;
			nameLabel.color2 = Rank.rank3Col2;
		}

		nameLabel.Commit();

		SetRank(rankId);
	}

	public void SetRank(int rank)
	{
		// A rank of -1 hides the icon and keeps its position.
		if(rank == -1)
		{
			rankIcon.gameObject.SetActive(false);
			return;
		}

		rankIcon.gameObject.SetActive(true);
		rankIcon.spriteId = rankIcon.GetSpriteIdByName("Rank_" + rank);

		Vector3 pos = rankIcon.gameObject.transform.localPosition;

		switch(monkeyType)
		{
			case MonkeyType.MONKEY:
				// Offsets are measured from a 12-character name. For MONKEY, a name of 8
				// characters gives 0.725 - 4/22, about 0.543, so shorter names pull the icon left.
				// A type with no case keeps the current position.
				pos.x = 0.725f - (12.0f - (float)nameLabel.text.Length) / 22.0f; 
			break;

			case MonkeyType.CHIMP:
				pos.x = 0.57f - (12.0f - (float)nameLabel.text.Length) / 27.0f; 
			break;

			case MonkeyType.BABOON:
				pos.x = 0.68f - (12.0f - (float)nameLabel.text.Length) / 25.0f; 
				pos.y = 0.835f + (12.0f - (float)nameLabel.text.Length) * 0.0032f; 
			break;

			case MonkeyType.ORANGUTAN:
				pos.x = 0.8f - (12.0f - (float)nameLabel.text.Length) / 19.0f; 
			break;

			case MonkeyType.GORILLA:
				pos.x = 0.93f - (12.0f - (float)nameLabel.text.Length) / 17.0f; 
			break;
		}

		rankIcon.gameObject.transform.localPosition = pos;
	}
}
