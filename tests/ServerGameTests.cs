/*
 * Plays tournaments and friend games on the local game server, from the menus to the game over.
 * The constructor gives each test a new backend data folder and drops any server connection left
 * open. Rival logs a second SmartFox client in and sends a command with player details, collecting
 * extension responses in the caller's list. TournamentWithRival boots, joins as a guest and seats
 * the rival until play starts, and Move sends a rival move to 0,0. SearchForRivalsGame and
 * AssertJoinedRival wrap the friend-game search and the join check. The tests cover energy cost, a
 * member's tournament results, battle-off rolls, the waiting scoreboard, joining a found game by
 * tap, keys or highlight, and lite mode's daily game count.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using DallenexAPI;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using UnityEngine;
using Xunit;

/// <summary>Tournaments and friend games on the game server, from the menus to the game over.</summary>
public class ServerGameTests : GameTest
{
    public ServerGameTests()
    {
        Environment.SetEnvironmentVariable("BACKEND_DATA", Path.Combine(Path.GetTempPath(), "backend-" + Guid.NewGuid()));
        DallenexClientAPI.serverURL = Backend.url + "dallenex/";
        // Drops any connection a previous test left, so each test makes its own.
        BMSmartFoxManager.GetInstance().Disconnect();
    }

    /// <summary>Another player, on a device of its own: its game-server client sends the command and keeps what it is sent.</summary>
    static SmartFox Rival(string cmd, List<BaseEvent> answers)
    {
        SmartFox rival = new SmartFox();
        // The listener appends to the caller's list; the battle-off test calls ProcessEvents
        // before it reads the list.
        rival.AddEventListener(SFSEvent.EXTENSION_RESPONSE, answers.Add);
        rival.Connect("127.0.0.1", BMSmartFoxManager.PORT);
        rival.Send(new Sfs2X.Requests.LoginRequest("rival", string.Empty, BMSmartFoxManager.ZONE));
        SFSObject details = SFSObject.NewInstance();
        details.PutUtfString("presName", "Rival");
        details.PutUtfString("char", "0");
        details.PutBool("guest", true);
        details.PutInt("won", 0);
        details.PutInt("lost", 0);
        details.PutInt("points", 0);
        // The command chooses what the rival does: "tournament" joins the tournament, and "create"
        // opens a friend game.
        rival.Send(new ExtensionRequest(cmd, details));
        return rival;
    }

    /// <summary>The guest's tournament, with the rival seated too; in play.</summary>
    static SmartFox TournamentWithRival(List<BaseEvent> answers)
    {
        Boot();
        WindowManager2.GetInstance().OpenWindow("MultiplayerMenu");
        Engine.Run(1f);
        Tap("guestButton", 2f);
        // The rival is sent in after the guest's tap; the 8 s that follow let the game reach play
        // with both seated.
        SmartFox rival = Rival("tournament", answers);
        Engine.Run(8f);
        Assert.Equal(GameState.PLAY, GameScene.GetInstance().state);
        return rival;
    }

    static void Move(SmartFox rival)
    {
        SFSObject move = SFSObject.NewInstance();
        move.PutInt("x", 0);
        move.PutInt("y", 0);
        rival.Send(new ExtensionRequest("move", move));
    }

    [Fact]
    public void ATournamentCostsOneEnergyAndAFriendGameNone()
    {
        Boot();
        PlayerProfile.GetInstance().energy.SetAmount(5, true);
        WindowManager2.GetInstance().OpenWindow("MultiplayerMenu");
        Engine.Run(1f);
        Tap("guestButton", 6f);
        // The guest tournament took one energy: 5 − 1 = 4.
        Assert.Equal(4, PlayerProfile.GetInstance().energy.GetAmount());
        BMSmartFoxManager.GetInstance().Disconnect();

        WindowManager2.GetInstance().OpenWindow("MultiplayerMemberMenu");
        Engine.Run(1f);
        Tap("friendButton", 3f);
        Assert.IsType<DallenexOverlayFriendBattleView>(DallenexOverlay.instance.GetCurrentView());
        // Still 4 after opening the friend battle view, so a friend game costs nothing.
        Assert.Equal(4, PlayerProfile.GetInstance().energy.GetAmount());
        DallenexOverlay.Close();
        BMSmartFoxManager.GetInstance().Disconnect();
    }

    [Fact]
    public void AMembersTournamentResultIsOnTheGameOverTheProfileAndTheWorldLeaderboard()
    {
        Boot();
        RequestState state = null;
        DallenexClientAPI.instance.Register("ann", "secret", "ann@example.com", false, 20, (request, result, s) => state = s);
        // Up to 300 runs of 0.1 s for the registration callback.
        for (int i = 0; i < 300 && state == null; i++) Engine.Run(0.1f);
        WindowManager2.GetInstance().OpenWindow("MultiplayerMemberMenu");
        Engine.Run(1f);
        Tap("tournamentButton", 8f);
        BattleSceneTests.AmongSleepers(GameScene.GetInstance(), BonusType.SHOCKWAVE);
        string shown = Output(() => Engine.Run(GameScene.TURN_TIME + 11f));
        // 1st with three kills (15 damage each): 100 + 30 coins, 20 + 15 points.
        Assert.Contains("prizeCoins: + 130", shown);
        Assert.Contains("dallenexAmountLabel: + 35", shown);
        Assert.Contains("resultLabel: 1ST", Tap("dallenexInfoButton"));
        Assert.True(AchievementManager.GetInstance().GetAchievement(AchievementType.BATTLE_CHAMP).IsComplete());
        PlayerProfile profile = PlayerProfile.GetInstance();
        // Rating 35 = 20 + 15 points, one game played, won and on a streak, 3 kills, and damage 45
        // = 3 × 15.
        Assert.Equal(new[] { 35, 1, 1, 1, 3, 45 }, new[] { profile.rating, profile.played, profile.won, profile.streak, profile.kills, profile.damageDealt });

        LeaderboardRequestResult board = null;
        // The first 25 world scores; ann must lead with the rating earned above.
        DallenexClientAPI.instance.HandleRequest<LeaderboardRequest, LeaderboardRequestResult>(new LeaderboardRequest(0, 25), (request, result, s) => board = result);
        for (int i = 0; i < 300 && board == null; i++) Engine.Run(0.1f);
        Assert.Equal("ann", board.scores[0].user.username);
        Assert.Equal(35, board.scores[0].score);
    }

    [Fact]
    public void BattleOffsAreFoughtWithTheServersRolls()
    {
        List<BaseEvent> answers = new List<BaseEvent>();
        SmartFox rival = TournamentWithRival(answers);
        Move(rival);
        Engine.Run(GameScene.TURN_TIME + 1f);
        rival.ProcessEvents();
        // The server's "moves" reply carries the rolls for the battle-off.
        BaseEvent moves = answers.Find(e => (string)e.Params["cmd"] == "moves");
        foreach (string roll in ((SFSObject)moves.Params["params"]).GetUtfStringArray("rolls"))
        {
            // Each roll is "userId,roll"; every player's battleOffRoll must equal the server's
            // value.
            string[] data = roll.Split(',');
            Assert.Equal(int.Parse(data[1]), GameScene.GetInstance().playerManager.GetPlayerByUserId(int.Parse(data[0])).battleOffRoll);
        }
        rival.Disconnect();
        BMSmartFoxManager.GetInstance().Disconnect();
    }

    [Fact]
    public void WhileTheTurnWaitsTheScoreboardSpinsForThoseWhoHaveNotMoved()
    {
        SmartFox rival = TournamentWithRival(new List<BaseEvent>());
        Engine.Run(GameScene.TURN_TIME + 1f);
        ScoreboardPlayer[] slots = Engine.Find("Scoreboard(Clone)").GetComponent<Scoreboard>().playerDispList;
        // A slot spins when its loading icon is active.
        Func<ScoreboardPlayer, bool> spins = slot => slot.loadingIcon.activeSelf;
        Assert.False(spins(Array.Find(slots, slot => slot.player.isMe)));
        Assert.True(spins(Array.Find(slots, slot => slot.player.presName == "Rival")));
        Move(rival);
        Engine.Run(0.5f);
        // Once the rival has moved, no slot spins.
        Assert.DoesNotContain(slots, slot => spins(slot));
        rival.Disconnect();
        BMSmartFoxManager.GetInstance().Disconnect();
    }

    /// <summary>The rival's friend game, searched for by its host's name in the friend view: what the search printed.</summary>
    static string SearchForRivalsGame(out SmartFox rival)
    {
        Boot();
        rival = Rival("create", new List<BaseEvent>());
        WindowManager2.GetInstance().OpenWindow("MultiplayerMemberMenu");
        Engine.Run(1f);
        Tap("friendButton", 3f);
        Tap("searchField");
        // Only part of the host's name, so the search matches on a prefix.
        Input.TypeText("riv");
        Engine.Run(0.2f);
        // Returns what the search tap printed, where the tests look for the rival's row.
        return Tap("searchButton");
    }

    static void AssertJoinedRival(SmartFox rival)
    {
        // Twelve seconds lets the join finish and the game scene list its players.
        Engine.Run(12f);
        Assert.Contains(GameScene.GetInstance().playerManager.playerList, p => p.presName == "Rival");
        rival.Disconnect();
        BMSmartFoxManager.GetInstance().Disconnect();
    }

    [Fact]
    public void TheFriendViewFindsAGameByItsHostsNameAndJoinsItFromItsRow()
    {
        Assert.Contains("usernameText: rival", SearchForRivalsGame(out SmartFox rival));
        // Exactly one join prompt for the player in the tapped row's output.
        Assert.Single(Regex.Matches(Tap("scoreLabel(Clone)"), "YOU: join"));
        AssertJoinedRival(rival);
    }

    [Fact]
    public void AFoundGameIsJoinedFromItsRowByKeys()
    {
        SearchForRivalsGame(out SmartFox rival);
        // From Create down to the search row and into the results; Return joins the game highlighted.
        Keys(KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Return);
        AssertJoinedRival(rival);
    }

    [Fact]
    public void HighlightingFromBelowReachesTheOnlyFoundGame()
    {
        SearchForRivalsGame(out SmartFox rival);
        ((DallenexOverlayFriendBattleView)DallenexOverlay.instance.GetCurrentView()).Highlight(DirectionChange.UP);
        Assert.True(Engine.Find("scoreLabel(Clone)").GetComponent<CustomGameLabel>().isHighlighted);
        rival.Disconnect();
        BMSmartFoxManager.GetInstance().Disconnect();
    }

    [Fact]
    public void LiteServerGamesAreTheDaysCountAndPlayAgainSpendsThemToo()
    {
        // Lite mode is set for this test only; the finally block turns it off so other tests run
        // in full mode.
        Jungle.GetInstance().isLite = true;
        GameModeSettings.serverMode = GameServerMode.TOURNAMENT;
        try
        {
            Boot();
            Tap("multiplayerButton", 8f);
            int count = GameSettings.instance.definition.multiplayerLiteCount;
            // Counts down from the daily count; with a count of 3, the games leave 2, 1 and 0 in
            // mpLeft. The first game comes from the multiplayer tap and later ones from play
            // again.
            for (int left = count - 1; left >= 0; left--)
            {
                if (left < count - 1) Tap("playAgainButton", 8f);
                Assert.Equal(left, PlayerPrefs.GetInt("mpLeft"));
                Assert.Equal(GameState.PLAY, GameScene.GetInstance().state);
                foreach (GamePlayer p in GameScene.GetInstance().playerManager.playerList.ToArray())
                {
                    if (!p.isMe) p.RemoveHealth(100, -1);
                }
                Engine.Run(GameScene.TURN_TIME + 6f);
                Assert.NotNull(Engine.Find("GameOverLiteMenu"));
            }
            // None left: the tired-out alert, and no game.
            string shown = Tap("playAgainButton", 8f);
            Assert.Contains("TIRED OUT", shown);
            // No tournament command is printed, so no game was started.
            Assert.DoesNotContain(": tournament", shown);
            Assert.NotNull(Engine.Find("GameOverLiteMenu"));
        }
        finally
        {
            Jungle.GetInstance().isLite = false;
        }
    }
}
