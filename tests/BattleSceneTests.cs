using UnityEngine;
using Xunit;

public class BattleSceneTests : GameTest
{
    internal static GameScene Play(GameMode mode)
    {
        GameModeSettings.currentAILevel = Jungle.GetInstance().aiLevels[0];
        GameSettings.Init();
        Engine.Run(0.5f);
        GameModeSettings.mode = mode;
        Engine.LoadScene("Game", false);
        Engine.Run(5f);
        Assert.Equal(GameState.PLAY, GameScene.GetInstance().state);
        return GameScene.GetInstance();
    }

    static void KillOthers(GameScene game)
    {
        foreach (GamePlayer p in game.playerManager.playerList.ToArray())
        {
            if (!p.isMe) p.RemoveHealth(1000, -1);
        }
        Engine.Run(GameScene.TURN_TIME + 2f);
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
        int coins = PlayerProfile.GetInstance().coins.GetAmount();
        KillOthers(game);
        Engine.Run(2f);
        Assert.NotNull(Engine.Find("GameOverMenu"));
        Assert.Equal(coins + GameSettings.instance.definition.singleRewards[0].amount1, PlayerProfile.GetInstance().coins.GetAmount());
    }

    [Fact]
    public void TappedTileIsTheMove()
    {
        Play(GameMode.TRAINING);
        GamePlayer me = GamePlayer.me;
        int x = me.x + 1, y = me.y;
        Input.Tap(Arena.GetInstance().tiles[x, y].inputElement.gameObject);
        Engine.Run(GameScene.TURN_TIME + 1f);
        Assert.Equal(x, me.x);
    }
}
