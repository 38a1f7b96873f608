/*
 * Game-specific settings and hooks for the Dallenex client. Facebook and guest play are turned
 * off, and the intro texts are fixed. Rank icons are chosen from the player's experience through
 * Jungle's rank levels. The ghost and PvP hooks do nothing and grant no reward.
 */
using System;
using UnityEngine;
using DallenexAPI;

public class BattleMonkeysDallenexExtension : DallenexExtension
{
    public BattleMonkeysDallenexExtension() {}

    public override bool FacebookEnabled() { 
		return false;
	}

	public override String GetRegisterIntroText ()
	{
		return "Register to earn more coins\nand rise the Dallenex rankings";
	}

	public override String GetWelcomeIntroText ()
	{
		return "Login or register";
	}

	public override bool AllowGuests ()
	{
		return false;
	}
    public override GeekSpriteReference GetSpriteForRank(User user)
    {
        int rank = Jungle.GetInstance().GetRankLevel(user.progress.exp).id;

        // Ranks above 10 all share the last sprite, so rank 13 becomes "Rank_10".
        if(rank > 10)
        {
            rank = 10;
        }

        return new GeekSpriteReference("GeekSpriteManager", "Rank_" + rank);
    }

	#region Ghost

	public override void GhostComplete(Ghost ghost, bool didWin) {}

	public override String GhostReward(Ghost ghost)
	{
		return String.Empty;
	}

	public override void PlayGhost(Ghost ghost) {}

	#endregion

	#region PvP

	public override void PlayPvP(PvP pvp) {}

	public override void PvPComplete(PvP pvp, bool didWin) {}

	public override String PvPReward(PvP pvp)
	{
		return String.Empty;
	}

	#endregion
}
