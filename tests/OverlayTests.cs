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

    static DallenexOverlay Open()
    {
        // What a new process has fresh: no overlay yet (the start makes it and adds its buttons).
        if (DallenexOverlay.instance != null) UnityEngine.Object.Destroy(DallenexOverlay.instance.gameObject);
        typeof(DallenexOverlay).GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        GameSettings.additionalProperties.Clear();
        SceneLoader.GetInstance().queueScene = "Cave";
        PlayerPrefs.SetInt("trainingComplete", 1);
        Engine.LoadScene("InitLoadScene", false);
        for (int i = 0; i < 100 && !(WindowManager2.GetInstance().currentWindow is MainMenu); i++) Engine.Run(0.2f);
        Engine.Run(1f);
        if (Engine.Find("okButton") != null) Tap("okButton");
        Tap("dallenexButton");
        return DallenexOverlay.instance;
    }

    static string Tap(string name)
    {
        return Output(() => { Input.Tap(Engine.Find(name)); Engine.Run(1.5f); });
    }

    static void Type(string field, string text)
    {
        Tap(field);
        Input.TypeText(text);
        Engine.Run(0.2f);
    }

    static string Register(string name)
    {
        Tap("registerButton");
        Type("username", name);
        Type("email", name + "@example.com");
        Type("password", "secret");
        Type("age", "20");
        return Tap("submitButton");
    }

    [Fact]
    public void OverlayOpensOnWelcomeFromMainMenuAndCloses()
    {
        DallenexOverlay overlay = Open();
        Assert.True(DallenexOverlay.IsOpen());
        Assert.IsType<DallenexOverlayWelcomeView>(overlay.GetCurrentView());
        Assert.Equal("Login or register", Engine.Find("introText").GetComponent<tk2dTextMesh>().text);
        Tap("closeButton");
        Engine.Run(3f);
        Assert.False(DallenexOverlay.IsOpen());
        Assert.Null(overlay.GetCurrentView());
        Assert.Null(Engine.Find("DallenexOverlayWelcomeView(Clone)"));
    }

    [Fact]
    public void RegisterRefusesEmptyFieldsThenRegistersShowsStatsAndLogsOut()
    {
        DallenexOverlay overlay = Open();
        Tap("registerButton");
        Assert.Contains("text: Enter a username", Tap("submitButton"));
        Register("ann");
        Assert.True(DallenexClientAPI.instance.isLoggedIn);
        Assert.IsType<DallenexOverlayBattleMonkeysView>(overlay.GetCurrentView());
        Assert.Equal("ann", Engine.Find("username").GetComponent<tk2dTextMesh>().text);

        Assert.Contains("usernameText: ann", Tap("DallenexOverlayAccountView"));
        Tap("logoutButton");
        Assert.False(DallenexClientAPI.instance.isLoggedIn);
        Assert.IsType<DallenexOverlayWelcomeView>(overlay.GetCurrentView());
    }

    [Fact]
    public void LoginNeedsTheRightPasswordAndTheLeaderboardsListThePlayer()
    {
        DallenexOverlay overlay = Open();
        Register("bob");
        Tap("DallenexOverlayAccountView");
        Tap("logoutButton");
        Tap("loginButton");
        Type("username", "bob");
        Type("password", "wrong");
        Assert.Contains("text: Incorrect username or password", Tap("submitButton"));
        Assert.False(DallenexClientAPI.instance.isLoggedIn);
        Type("password", "\b\b\b\b\bsecret");
        Tap("submitButton");
        Assert.True(DallenexClientAPI.instance.isLoggedIn);
        Assert.IsType<DallenexOverlayBattleMonkeysView>(overlay.GetCurrentView());

        foreach (string board in new[] { "DallenexOverlayLeaderboardView", "DallenexOverlayDamageLeaderboardView" })
        {
            string shown = Tap(board);
            Assert.Contains("usernameText: bob", shown);
            Assert.Single(overlay.transform.GetComponentsInChildren<DallenexOverlayLeaderboardView>());
        }
    }

    [Fact]
    public void ForgottenPasswordMailsOnlyAKnownEmail()
    {
        Open();
        Register("cat");
        Tap("DallenexOverlayAccountView");
        Tap("logoutButton");
        Tap("loginButton");
        Tap("forgottenPasswordButton");
        Type("email", "nobody@example.com");
        Assert.Contains("text: No account has that email", Tap("submitButton"));
        Type("email", new string('\b', 18) + "cat@example.com");
        Assert.Contains("text: Email sent!", Tap("submitButton"));
    }

    [Fact]
    public void FacebookViewsStayUnconnectedAsSignInFails()
    {
        DallenexOverlay overlay = Open();
        Register("dan");
        overlay.ShowView<DallenexOverlayPvPView>();
        Engine.Run(1f);
        Assert.True(Engine.Find("connectButton") != null);
        overlay.ShowView<DallenexOverlayFacebookLeaderboardView>();
        Engine.Run(1f);
        Assert.Contains("Facebook sign-in is not available", Tap("facebookButton"));
        Assert.Equal("FacebookConnectButton", Engine.Find("facebookButton").GetComponent<GeekSprite>().sprite.spriteName);
    }

    [Fact]
    public void DravaRelClientIsGivenAnIdSignsItsCommandsAndLogsOut()
    {
        GameClient<GameClientUser> client = new GameClient<GameClientUser>(Backend.url + "dravarel/");
        AuthWWW.Result result = null;
        client.Send(new DravaRel.Requests.PushTokenRequest("token1"), (request, r) => result = r);
        for (int i = 0; i < 100 && result == null; i++) Engine.Run(0.1f);
        Assert.True(client.isLoggedIn);
        Assert.Equal(client.UserID, client.User._id);

        result = null;
        client.Send(new DravaRel.Requests.PushTokenRequest("token2"), (request, r) => result = r);
        for (int i = 0; i < 100 && result == null; i++) Engine.Run(0.1f);
        Assert.Null(result.error);
        Assert.Contains("token2", File.ReadAllText(Path.Combine(Backend.dataFolder, "dravarel-users.json")));

        client.Logout();
        Assert.False(client.isLoggedIn);
    }

    [Fact]
    public void CrashReportsArePostedAndThenCleared()
    {
        GameSettings.instance.definition.data.Put("crashLogURL", Backend.url + "crash");
        typeof(CrashReport).GetMethod("Add", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { "boom" });
        CrashLogger.ReportCrashes();
        for (int i = 0; i < 100 && CrashReport.reports.Length > 0; i++) Engine.Run(0.1f);
        Assert.Empty(CrashReport.reports);
        Assert.Contains("boom", File.ReadAllText(Path.Combine(Backend.dataFolder, "crashes.log")));
    }
}
