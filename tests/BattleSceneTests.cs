/*
 * Runs whole battles in the engine from the Game scene. Play loads the settings and the chosen
 * mode and advances 5 s, until the scene is in PLAY. The facts then end the battle by taking the
 * other players' health and running out the turn. They check what follows a win through the
 * scene's state, saved prefs, coins, menus found by name and printed output.
 */
using UnityEngine;
using Xunit;

public class BattleSceneTests : GameTest
{
    internal static GameScene Play(GameMode mode)
    {
        GameModeSettings.currentAILevel = Jungle.GetInstance().aiLevels[0];
        LoadShippedSettings();
        GameModeSettings.mode = mode;
        Engine.LoadScene("Game", false);
        Engine.Run(5f);
        Assert.Equal(GameState.PLAY, GameScene.GetInstance().state);
        return GameScene.GetInstance();
    }

    /// <summary>
    /// The opponents sleep around the player with 1 health each, and the row that the jump brings
    /// under the player holds that bonus, whose strike is their fall.
    /// </summary>
    internal static void AmongSleepers(GameScene game, BonusType bonus)
    {
        GamePlayer me = GamePlayer.me;
        Arena arena = Arena.GetInstance();
        System.Collections.Generic.Queue<(int x, int y)> around = new System.Collections.Generic.Queue<(int, int)>();
        // Cells are queued on the player's row first, then the row above and the row below, left
        // before right. y must be at least 1 because each opponent's tile is read at y - 1. A
        // player at (0, 3) on a wide enough board queues (1, 3), (1, 4) and (1, 2).
        foreach (int dy in new[] { 0, 1, -1 })
            foreach (int dx in new[] { -1, 1 })
                if (me.x + dx >= 0 && me.x + dx < arena.boardWidth && me.y + dy >= 1 && me.y + dy < arena.boardHeight) around.Enqueue((me.x + dx, me.y + dy));
        foreach (GamePlayer p in game.playerManager.playerList.ToArray())
        {
            if (p.isMe) continue;
            p.AddBonus(new Sleep(5, null));
            (p.x, p.y) = around.Dequeue();
            p.health = 1;
            // Emptying the tiles under the opponents leaves the chosen bonus only under the
            // player.
            arena.tiles[p.x, p.y - 1].UpdateTile(BonusManager.GetInstance().GetBonusById((int)BonusType.EMPTY));
        }
        arena.tiles[me.x, me.y - 1].UpdateTile(BonusManager.GetInstance().GetBonusById((int)bonus));
    }

    static void FellOthers(GameScene game)
    {
        foreach (GamePlayer p in game.playerManager.playerList.ToArray())
        {
            // Takes 1000 health from every player but the local one.
            if (!p.isMe) p.RemoveHealth(1000, -1);
        }
    }

    static void KillOthers(GameScene game)
    {
        FellOthers(game);
        // The turn ends once the jump and the bonus the player lands on have played, and the winner has danced.
        Engine.Run(GameScene.TURN_TIME + 9f);
        Assert.Equal(GameState.COMPLETE, game.state);
    }

    [Fact]
    public void TrainingEndsInTrainingCompleteMenu()
    {
        KillOthers(Play(GameMode.TRAINING));
        Assert.Equal(1, PlayerPrefs.GetInt("trainingComplete", 0));
        Assert.NotNull(Engine.Find("TrainingCompleteMenu"));
    }

    [Fact]
    public void ChallengeWinnerGetsTheEasyRewardOnGameOver()
    {
        GameScene game = Play(GameMode.LOCAL);
        // Coins are read before the battle ends, so the reward is checked as the change: the first
        // single reward's amount1.
        int coins = PlayerProfile.GetInstance().coins.GetAmount();
        KillOthers(game);
        Engine.Run(2f);
        GameOverMenu menu = Engine.Find("GameOverMenu").GetComponent<GameOverMenu>();
        Assert.Equal(coins + GameSettings.instance.definition.singleRewards[0].amount1, PlayerProfile.GetInstance().coins.GetAmount());
        // A single game's result shows the single player's panel, not the multiplayer ones.
        Assert.True(menu.dallenexSingle.gameObject.activeSelf);
        Assert.False(menu.dallenexMultiUnreg.gameObject.activeSelf);
        Assert.False(menu.dallenexMultiLoggedIn.gameObject.activeSelf);
    }

    [Fact]
    public void GameOverSignUpButtonOpensRegistering()
    {
        Boot();
        KillOthers(Play(GameMode.LOCAL));
        Engine.Run(2f);
        Input.Tap(Engine.Find("GameOverMenu").GetComponent<GameOverMenu>().regButton.gameObject);
        Engine.Run(1.5f);
        Assert.True(DallenexOverlay.IsOpen());
        Assert.IsType<DallenexOverlayRegisterView>(DallenexOverlay.instance.GetCurrentView());
    }

    [Fact]
    public void TheWinnerDancesItsBoughtDanceForItsLengthBeforeTheGameOver()
    {
        Boot();
        BMGameSettings.GetInstance().GetCurrentAvailableMonkey().UpdateCelebration(108);
        FellOthers(Play(GameMode.LOCAL));
        string shown = string.Empty;
        // Steps 0.1 s at a time, at most 300 steps (30 s), gathering printed output until
        // Celebrate appears, so the timings below start at the dance.
        for (int i = 0; i < 300 && !shown.Contains("Celebrate"); i++) shown += Output(() => Engine.Run(0.1f));
        Assert.Contains("---anim:Dance", shown);
        // The dance's clip lasts 4 s, and the camera holds 0.4 s after it.
        Engine.Run(3.5f);
        // Clip and hold together take 4.4 s, so the menu is still absent at 3.5 s and must be
        // present by 5 s.
        Assert.Null(Engine.Find("GameOverMenu"));
        Engine.Run(1.5f);
        Assert.NotNull(Engine.Find("GameOverMenu"));
    }

    [Fact]
    public void ArenaAskedForBeforeTheBattleIsBuiltWithItsBoard()
    {
        Arena arena = Arena.GetInstance();
        Engine.Step();
        Assert.NotNull(arena.tiles[arena.boardWidth - 1, arena.boardHeight - 1]);
        Assert.Same(arena, Arena.GetInstance());
    }

    [Fact]
    public void TappedTileIsTheMove()
    {
        Play(GameMode.TRAINING);
        GamePlayer me = GamePlayer.me;
        // The target is the tile to the right of the player, so the player must not start on the
        // board's right edge.
        int x = me.x + 1, y = me.y;
        Input.Tap(Arena.GetInstance().tiles[x, y].inputElement.gameObject);
        // Runs a turn plus 1 s so that the move has played before the position is read.
        Engine.Run(GameScene.TURN_TIME + 1f);
        Assert.Equal(x, me.x);
    }
}
