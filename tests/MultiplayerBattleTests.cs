/*
 * Starts a server-mode tournament game and waits for play. The test then taps the tile to the
 * right of the player and takes 100 health from every other player. After one turn, the player
 * must stand on that tile, the game must be complete, and the game-over menu must be showing.
 */
using UnityEngine;
using Xunit;

public class MultiplayerBattleTests : GameTest
{
    [Fact]
    public void ServerGameRunsFromTheDealToTheGameOverScreen()
    {
        LoadSettings(Backend.url + "settings");
        Jungle.GetInstance().CheckCharacterAssetBundles();
        GameModeSettings.mode = GameMode.SERVER;
        GameModeSettings.serverMode = GameServerMode.TOURNAMENT;
        Engine.LoadScene("Game", false);
        Engine.Run(8f);
        GameScene game = GameScene.GetInstance();
        Assert.Equal(GameState.PLAY, game.state);
        GamePlayer me = GamePlayer.me;
        int x = me.x + 1;
        Input.Tap(Arena.GetInstance().tiles[x, me.y].inputElement.gameObject);
        // Iterates over a copy, so the player list may change as players fall without breaking the
        // loop.
        foreach (GamePlayer p in game.playerManager.playerList.ToArray())
        {
            if (!p.isMe) p.RemoveHealth(100, -1);
        }
        Engine.Run(GameScene.TURN_TIME + 6f);
        Assert.Equal(x, me.x);
        Assert.Equal(GameState.COMPLETE, game.state);
        Assert.NotNull(Engine.Find("GameOverMenu"));
    }
}
