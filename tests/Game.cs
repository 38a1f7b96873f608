using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Every test starts with empty PlayerPrefs in a file of its own.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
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
