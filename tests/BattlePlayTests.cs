using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The battle as it is played: taps on tiles and on the in-game bar, the quit prompt, training's
/// target, bonus hints and the battle's achievements.
/// </summary>
public class BattlePlayTests : GameTest
{
    [Fact]
    public void TapOnAnUnlitTileIsNoMove()
    {
        BattleSceneTests.Play(GameMode.LOCAL);
        GamePlayer me = GamePlayer.me;
        int x = me.x, y = me.y;
        Input.Tap(Arena.GetInstance().tiles[x < 6 ? x + 4 : x - 4, y].inputElement.gameObject);
        Engine.Run(GameScene.TURN_TIME + 1f);
        Assert.Equal(x, me.x);
    }

    [Fact]
    public void QuitPromptHoldsTheTurnUntilNo()
    {
        BattleSceneTests.Play(GameMode.LOCAL);
        GamePlayer me = GamePlayer.me;
        int x = me.x < 6 ? me.x + 1 : me.x - 1;
        Input.Tap(Arena.GetInstance().tiles[x, me.y].inputElement.gameObject);
        Engine.Run(0.1f);
        Tap("quitButton", GameScene.TURN_TIME + 1f);
        Assert.NotEqual(x, me.x);
        Tap("noButton", GameScene.TURN_TIME + 1f);
        Assert.Equal(x, me.x);
    }

    [Fact]
    public void BarOpensHelpAndZoomsAndBananasArePooled()
    {
        PlayerPrefs.SetInt("hintsOn", 0);
        BattleSceneTests.Play(GameMode.LOCAL);
        // Until the bar is toggled on, Return picks none of its items.
        Input.PressKey(KeyCode.Return);
        Engine.Run(0.5f);
        Assert.Null(Engine.Find("AlertQuitGameMenu"));
        Tap("helpButton");
        Assert.NotNull(Engine.Find("GameHelpMenu"));
        Assert.Equal(0, Time.timeScale);
        Tap("continueButton");
        Assert.Equal(1, Time.timeScale);

        Camera overhead = Arena.GetInstance().tileSelectCam;
        Tap("zoomButton");
        Assert.True(overhead.gameObject.activeSelf);
        Tap("zoomButton");
        Assert.False(overhead.gameObject.activeSelf);

        // Bananas come from the scene's pool and go back to it.
        BananaManager bananas = new GameObject("bananaHolder").AddComponent<BananaManager>();
        bananas.holders = new[] { bananas.transform };
        bananas.CreateBananas();
        GameObject banana = Engine.Find("Banana(Clone)0");
        Assert.Equal(bananas.transform, banana.transform.parent);
        bananas.DestroyBananas();
        Engine.Run(0.1f);
        Assert.True(banana != null && !banana.activeSelf);
    }

    [Fact]
    public void TrainingFlashesTheTileToJumpTo()
    {
        BattleSceneTests.Play(GameMode.TRAINING);
        Tile target = Arena.GetInstance().tiles[3, 2];
        FieldInfo side = typeof(Tile).GetField("curSideCol", BindingFlags.NonPublic | BindingFlags.Instance);
        object first = side.GetValue(target);
        Engine.Run(0.5f);
        Assert.NotEqual(first, side.GetValue(target));
        Assert.Contains(side.GetValue(target), new object[] { TileSideType.CHAOS, TileSideType.CLEAR });
    }

    [Fact]
    public void BonusHintShowsWhatTheBonusDoes()
    {
        GameScene game = BattleSceneTests.Play(GameMode.LOCAL);
        // No opponent's bonus can put the player to sleep before one is in reach: they sleep with nothing
        // coming under them, and the rows bring a shield into the player's reach on the next turn.
        BattleSceneTests.AmongSleepers(game, BonusType.EMPTY);
        GamePlayer me = GamePlayer.me;
        Arena.GetInstance().tiles[me.x < 2 ? me.x + 2 : me.x - 2, me.y - 1].UpdateTile(BonusManager.GetInstance().GetBonusById((int)BonusType.SHIELD));
        // The first turn whose reach holds a bonus shows its hint, read once it is open, as a player sees it.
        for (int i = 0; i < 60 && !(WindowManager2.GetInstance("Alerts").currentWindow is BonusInfoMenu { state: WindowState.OPEN }); i++) Engine.Run(1f);
        BonusInfoMenu hint = (BonusInfoMenu)WindowManager2.GetInstance("Alerts").currentWindow;
        BonusInfo bonus = System.Array.Find(BonusManager.GetInstance().bonuses, b => b.title.ToUpper() == hint.titleLabel.text);
        Assert.NotNull(bonus);
        Assert.Equal(bonus.description.ToUpper(), hint.descrLabel.text.Replace("\n", " "));
        Assert.NotEqual("", bonus.description);
    }

    [Fact]
    public void AShockwaveThatFellsEveryOpponentIsATripleKillAndAShockwaveWin()
    {
        GameScene game = BattleSceneTests.Play(GameMode.LOCAL);
        BattleSceneTests.AmongSleepers(game, BonusType.SHOCKWAVE);
        // The turn, then the winner's dance.
        Engine.Run(GameScene.TURN_TIME + 11f);
        Assert.Equal(GameState.COMPLETE, game.state);
        foreach (AchievementType type in new[] { AchievementType.FIRST_KILL, AchievementType.TRIPLE_KILL, AchievementType.SHOCKWAVE_WIN })
            Assert.True(AchievementManager.GetInstance().GetAchievement(type).IsComplete());
        Assert.Equal("FIRST KILL", Engine.Find("AchievementAlertMenu").GetComponent<AchievementAlertMenu>().label.text);
    }

    [Fact]
    public void AShotgunSparesTheFallenItsSecondShot()
    {
        GameScene game = BattleSceneTests.Play(GameMode.LOCAL);
        BattleSceneTests.AmongSleepers(game, BonusType.SHOTGUN);
        int falls = 0;
        foreach (GamePlayer p in game.playerManager.playerList) p.die += fallen => falls++;
        Engine.Run(GameScene.TURN_TIME + 10f);
        Assert.Equal(1, falls);
        Assert.Equal(4, Assert.Single(game.playerManager.deadPlayerList).finalPosition);
    }
}
