/*
 * Plays a local battle on a board cleared of every bonus, with a meteor on the tile just above the
 * player. It runs one turn plus some settle time, then checks three things: every other fighter
 * took exactly the meteor's damage from the player, the player at 5 health was felled, and the
 * PWNED achievement completed.
 */
using UnityEngine;
using Xunit;

public class ClipEventTests : GameTest
{
    [Fact]
    public void MeteorTakenAfterTheJumpHitsEveryFighterAndACasterItFellsIsPwned()
    {
        GameScene game = BattleSceneTests.Play(GameMode.LOCAL);
        Arena arena = Arena.GetInstance();
        BonusManager bonuses = BonusManager.GetInstance();
        for (int x = 0; x < arena.boardWidth; x++)
            for (int y = 0; y < arena.boardHeight; y++) arena.tiles[x, y].UpdateTile(bonuses.GetBonusById((int)BonusType.EMPTY));
        // The jump in place moves the rows down (OnMoveTiles), bringing the meteor under the player.
        GamePlayer me = GamePlayer.me;
        arena.tiles[me.x, me.y - 1].UpdateTile(bonuses.GetBonusById((int)BonusType.METEOR));
        // Low enough that the meteor's hit on its own caster can bring the player to zero or
        // below, which the health and PWNED checks rely on.
        me.health = 5;
        Engine.Run(GameScene.TURN_TIME + 8f);
        System.Collections.Generic.List<GamePlayer> others = game.playerManager.playerList.FindAll(p => !p.isMe);
        Assert.NotEmpty(others);
        Assert.All(others, p => Assert.Equal(Meteor.DAMAGE, p.GetDamageTaken(me.playerId)));
        Assert.True(me.health <= 0);
        Assert.True(AchievementManager.GetInstance().GetAchievement(AchievementType.PWNED).IsComplete());
    }
}
