/*
 * Drives the Dallenex overlay as a player would, against a local backend with a new data folder
 * per test. Open resets the overlay singleton, boots the game and taps the main-menu button. Type
 * taps a field and types into it. Register fills in the register form and returns what the submit
 * tap printed. The tests cover opening and closing, reopening mid-close, registering, password
 * masking and length, logging in, leaderboards while offline, forgotten passwords, the Facebook
 * views, the friends rank, the DravaRel game client and the posting of crash reports.
 */
using System;
using System.IO;
using System.Reflection;
using DallenexAPI;
using DravaRel;
using UnityEngine;
using Xunit;

/// <summary>The Dallenex overlay opened from the main menu and used by taps and typing, as a player does.</summary>
public class OverlayTests : GameTest
{
    public OverlayTests()
    {
        Environment.SetEnvironmentVariable("BACKEND_DATA", Path.Combine(Path.GetTempPath(), "backend-" + Guid.NewGuid()));
        Backend.Start();
    }

    internal static DallenexOverlay Open()
    {
        // What a new process has fresh: no overlay yet (the start makes it and adds its buttons).
        if (DallenexOverlay.instance != null) UnityEngine.Object.Destroy(DallenexOverlay.instance.gameObject);
        // Unity's Destroy waits until the end of the frame, so the private static field is cleared
        // by reflection to make sure the boot creates a new overlay.
        typeof(DallenexOverlay).GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        Boot();
        Tap("dallenexButton", 1.5f);
        return DallenexOverlay.instance;
    }

    static void Type(string field, string text)
    {
        Tap(field, 1.5f);
        Input.TypeText(text);
        Engine.Run(0.2f);
    }

    static string Register(string name)
    {
        Tap("registerButton", 1.5f);
        Type("username", name);
        Type("email", name + "@example.com");
        Type("password", "secret");
        Type("age", "20");
        // Returns the text printed during the submit tap, so callers can look for refusal messages
        // such as a missing username.
        return Tap("submitButton", 1.5f);
    }

    [Fact]
    public void OverlayOpensOnWelcomeFromMainMenuAndCloses()
    {
        DallenexOverlay overlay = Open();
        Assert.True(DallenexOverlay.IsOpen());
        Assert.IsType<DallenexOverlayWelcomeView>(overlay.GetCurrentView());
        Assert.Equal("Login or register", Engine.Find("introText").GetComponent<tk2dTextMesh>().text);
        Tap("closeButton", 1.5f);
        // Three seconds lets the closing slide finish before the test checks that the view and its
        // clone are gone.
        Engine.Run(3f);
        Assert.False(DallenexOverlay.IsOpen());
        Assert.Null(overlay.GetCurrentView());
        Assert.Null(Engine.Find("DallenexOverlayWelcomeView(Clone)"));
    }

    [Fact]
    public void OverlayOpenedAgainWhileItSlidesClosedKeepsItsView()
    {
        DallenexOverlay overlay = Open();
        // Only 0.2 s passes, so the overlay is still sliding closed when it is tapped open again;
        // the 4 s that follow let it settle open with the same view.
        Tap("closeButton", 0.2f);
        Tap("dallenexButton", 4f);
        Assert.True(DallenexOverlay.IsOpen());
        Assert.IsType<DallenexOverlayWelcomeView>(overlay.GetCurrentView());
        Assert.NotNull(Engine.Find("DallenexOverlayWelcomeView(Clone)"));
    }

    [Fact]
    public void RegisterRefusesEmptyFieldsThenRegistersShowsStatsAndLogsOut()
    {
        DallenexOverlay overlay = Open();
        Tap("registerButton", 1.5f);
        // An empty form is refused, and the username message is the one printed.
        Assert.Contains("text: Enter a username", Tap("submitButton", 1.5f));
        Register("ann");
        Assert.True(DallenexClientAPI.instance.isLoggedIn);
        Assert.IsType<DallenexOverlayBattleMonkeysView>(overlay.GetCurrentView());
        // After registering, the "username" object is the stats view's label holding the name, not
        // the form field.
        Assert.Equal("ann", Engine.Find("username").GetComponent<tk2dTextMesh>().text);

        Assert.Contains("usernameText: ann", Tap("DallenexOverlayAccountView", 1.5f));
        Tap("logoutButton", 1.5f);
        Assert.False(DallenexClientAPI.instance.isLoggedIn);
        Assert.IsType<DallenexOverlayWelcomeView>(overlay.GetCurrentView());
    }

    [Fact]
    public void APasswordTypedPastItsLongestStaysMasked()
    {
        Open();
        Tap("registerButton", 1.5f);
        // Fifty characters typed into the password field; the printed text mesh must never show a
        // plain p.
        string shown = Output(() => Type("password", new string('p', 50)));
        Assert.DoesNotContain("textMesh: p", shown);
        // The field keeps 45 characters, so the last 5 typed are dropped.
        Assert.Equal(45, Engine.Find("password").GetComponent<DallenexUITextField>().GetText().Length);
    }

    [Fact]
    public void LoginNeedsTheRightPasswordAndTheLeaderboardsListThePlayer()
    {
        DallenexOverlay overlay = Open();
        Register("bob");
        Tap("DallenexOverlayAccountView", 1.5f);
        Tap("logoutButton", 1.5f);
        Tap("loginButton", 1.5f);
        Type("username", "bob");
        Type("password", "wrong");
        Assert.Contains("text: Incorrect username or password", Tap("submitButton", 1.5f));
        Assert.False(DallenexClientAPI.instance.isLoggedIn);
        // Five backspaces erase "wrong" before the right password is typed.
        Type("password", "\b\b\b\b\bsecret");
        Tap("submitButton", 1.5f);
        Assert.True(DallenexClientAPI.instance.isLoggedIn);
        Assert.IsType<DallenexOverlayBattleMonkeysView>(overlay.GetCurrentView());

        foreach (string board in new[] { "DallenexOverlayLeaderboardView", "DallenexOverlayDamageLeaderboardView" })
        {
            string shown = Tap(board, 1.5f);
            Assert.Contains("usernameText: bob", shown);
            Assert.Single(overlay.transform.GetComponentsInChildren<DallenexOverlayLeaderboardView>());
        }
    }

    [Fact]
    public void ALeaderboardTheServiceCannotSendSaysSoAndIsAskedForAgain()
    {
        Open();
        Register("gus");
        // What a new process has fresh: no pages kept yet.
        ((TTLCollection<LeaderboardRequestResult>)typeof(DallenexOverlayLeaderboardView).GetField("cache", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).RemoveAll();
        string url = DallenexClientAPI.serverURL;
        // An address the test expects nothing to answer, so the board request fails; it is
        // restored at once so the sync below reaches the backend.
        DallenexClientAPI.serverURL = "http://127.0.0.1:9/dallenex/";
        string shown = Tap("DallenexOverlayLeaderboardView", 1.5f);
        DallenexClientAPI.serverURL = url;
        Assert.Contains("loadingText: No Connection", shown);
        // A failed request must read as no connection, not as an empty board.
        Assert.DoesNotContain("No scores found", shown);
        // Back online (the game syncs the player's data), the board is asked for again.
        PlayerProfile.GetInstance().Sync();
        // One second lets the sync finish before the board is tapped again.
        Engine.Run(1f);
        Assert.Contains("usernameText: gus", Tap("DallenexOverlayLeaderboardView", 1.5f));
    }

    [Fact]
    public void ForgottenPasswordMailsOnlyAKnownEmail()
    {
        Open();
        Register("cat");
        Tap("DallenexOverlayAccountView", 1.5f);
        Tap("logoutButton", 1.5f);
        Tap("loginButton", 1.5f);
        Tap("forgottenPasswordButton", 1.5f);
        Type("email", "nobody@example.com");
        Assert.Contains("text: No account has that email", Tap("submitButton", 1.5f));
        Type("email", new string('\b', 18) + "cat@example.com");
        Assert.Contains("text: Email sent!", Tap("submitButton", 1.5f));
    }

    [Fact]
    public void FacebookViewsStayUnconnectedAsSignInFails()
    {
        DallenexOverlay overlay = Open();
        Register("dan");
        overlay.ShowView<DallenexOverlayPvPView>();
        Engine.Run(1f);
        // The connect button still being present means the PvP view stayed unconnected.
        Assert.True(Engine.Find("connectButton") != null);
        overlay.ShowView<DallenexOverlayFacebookLeaderboardView>();
        Engine.Run(1f);
        Assert.Contains("Facebook sign-in is not available", Tap("facebookButton", 1.5f));
        // The button keeps the connect sprite after the failed sign-in.
        Assert.Equal("FacebookConnectButton", Engine.Find("facebookButton").GetComponent<GeekSprite>().sprite.spriteName);
    }

    [Fact]
    public void AFriendsRankWithoutFacebookShowsNoRank()
    {
        // A bare rank display with no overlay around it; for a friends rank without Facebook it
        // must settle on "--" within 3 s.
        GameObject shown = new GameObject("friendsRank");
        shown.AddComponent<tk2dTextMesh>();
        shown.AddComponent<DallenexRankDisplay>().rankType = DallenexRankDisplay.RankType.ProgressFriends;
        Engine.Run(3f);
        Assert.Equal("--", shown.GetComponent<tk2dTextMesh>().text);
    }

    [Fact]
    public void DravaRelClientIsGivenAnIdSignsItsCommandsAndLogsOut()
    {
        GameClient<GameClientUser> client = new GameClient<GameClientUser>(Backend.url + "dravarel/");
        AuthWWW.Result result = null;
        client.Send(new DravaRel.Requests.PushTokenRequest("token1"), (request, r) => result = r);
        // Up to 100 runs of 0.1 s, about 10 s of game time, for the reply to arrive.
        for (int i = 0; i < 100 && result == null; i++) Engine.Run(0.1f);
        Assert.True(client.isLoggedIn);
        Assert.Equal(client.UserID, client.User._id);
        // A date 60 s past the server-adjusted now must be 59 to 60 s away; the 1 s of slack
        // covers time that passed between the two reads.
        Assert.InRange(client.SecondsUntil(new MongoDate(client.serverAdjustedUTC.sec + 60)), 59f, 60f);
        client.User.PopulateFromJSON(new JSONWrapper("{\"_id\":\"" + client.UserID + "\",\"consecutiveDays\":3,\"dailyReward\":true}"));
        Assert.Equal((3, true), (client.User.consecutiveDays, client.User.dailyReward));

        result = null;
        client.Send(new DravaRel.Requests.PushTokenRequest("token2"), (request, r) => result = r);
        for (int i = 0; i < 100 && result == null; i++) Engine.Run(0.1f);
        Assert.Null(result.error);
        // The second token is found in the backend's user file, so the signed command was
        // accepted.
        Assert.Contains("token2", File.ReadAllText(Path.Combine(Backend.dataFolder, "dravarel-users.json")));

        client.Logout();
        Assert.False(client.isLoggedIn);
    }

    [Fact]
    public void CrashOfTheLastRunIsPostedByTheNextStartAndCleared()
    {
        // What the engine keeps when an exception ends a run.
        string crash = "boom " + Guid.NewGuid();
        // The private Add is invoked by reflection so the report is pending before Boot runs.
        typeof(CrashReport).GetMethod("Add", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { crash });
        Boot();
        // Boot posts the pending report to the backend's crash log and empties the list.
        Assert.Empty(CrashReport.reports);
        Assert.Contains(crash, File.ReadAllText(Path.Combine(Backend.dataFolder, "crashes.log")));
    }
}
