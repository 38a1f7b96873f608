using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test starts with empty PlayerPrefs in a file of its own and a fresh scene (objects kept
/// across scenes stay, as in a running game); each scene's camera takes input, as the host's does.
/// </summary>
public abstract class GameTest
{
    static GameTest()
    {
        // The backend stand-in listens on a port of the tests' own, free on this machine.
        System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        probe.Start();
        Environment.SetEnvironmentVariable("BACKEND_PORT", ((System.Net.IPEndPoint)probe.LocalEndpoint).Port.ToString());
        probe.Stop();
        Engine.sceneCameraCreated += camera => camera.gameObject.AddComponent<CameraInputHandler>();
    }

    protected GameTest()
    {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
        Time.timeScale = 1;
        Engine.LoadScene("Test", false);
        Engine.Step();
        // As in a new process, the player's profile and achievements are read from these PlayerPrefs when first asked for.
        const System.Reflection.BindingFlags kept = System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic;
        typeof(PlayerProfile).GetField("instance", kept).SetValue(null, null);
        UnityEngine.Object.DestroyImmediate(((Component)typeof(AchievementManager).GetField("instance", kept).GetValue(null))?.gameObject);
        typeof(AchievementManager).GetField("instance", kept).SetValue(null, null);
        // As at every start, the settings come first (here the ones shipped with the game).
        if (GameSettings.instance == null) LoadShippedSettings();
        // Nobody is logged in to the online service.
        if (DallenexAPI.DallenexClientAPI.instance != null && DallenexAPI.DallenexClientAPI.instance.isLoggedIn) DallenexAPI.DallenexClientAPI.instance.Logout();
    }

    /// <summary>Starts the settings from that address and runs frames until they are updated.</summary>
    protected static void LoadSettings(string url)
    {
        Backend.Start();
        GameSettings.url = url;
        bool updated = false;
        System.Action done = () => updated = true;
        GameSettings.gameSettingsUpdated += done;
        GameSettings.Init();
        for (int i = 0; i < 300 && !updated; i++) Engine.Run(0.1f);
        GameSettings.gameSettingsUpdated -= done;
        Assert.True(updated);
    }

    protected static void LoadShippedSettings() { LoadSettings("http://127.0.0.1:1/settings"); }

    /// <summary>Starts the game from its first scene, as after training, up to the main menu in the Cave.</summary>
    protected static void Boot()
    {
        Backend.Start();
        // What a new process has fresh: no build flags yet, the saved monkey selected, and the Cave as the scene to go to.
        GameSettings.additionalProperties.Clear();
        BMGameSettings.GetInstance().currentSelectedMonkey = PlayerPrefs.GetInt("currentMonkey", 0);
        SceneLoader.GetInstance().queueScene = "Cave";
        PlayerPrefs.SetInt("trainingComplete", 1);
        Engine.LoadScene("InitLoadScene", false);
        for (int i = 0; i < 100 && !(WindowManager2.GetInstance().currentWindow is MainMenu); i++) Engine.Run(0.2f);
        Engine.Run(1f);
        // The server's welcome alert, if it shows, is closed first.
        GameObject ok = Engine.Find("okButton");
        if (ok != null) Tap("okButton");
    }

    /// <summary>A tap on the active object of that name, then frames for that long; what the game printed.</summary>
    protected static string Tap(string name, float seconds = 1f)
    {
        return Output(() => { Input.Tap(Engine.Find(name)); Engine.Run(seconds); });
    }

    /// <summary>Each key pressed (a string is typed), with frames after it; what the game printed.</summary>
    protected static string Keys(params object[] keys)
    {
        return Output(() =>
        {
            foreach (object key in keys)
            {
                if (key is string text) Input.TypeText(text);
                else Input.PressKey((KeyCode)key);
                Engine.Run(0.3f);
            }
            Engine.Run(1.5f);
        });
    }

    /// <summary>What the code prints to standard output while it runs.</summary>
    protected static string Output(Action action)
    {
        TextWriter old = Console.Out;
        StringWriter capture = new StringWriter();
        Console.SetOut(capture);
        try { action(); }
        finally { Console.SetOut(old); }
        return capture.ToString();
    }
}
