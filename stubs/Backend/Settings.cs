// Stand-in for the game's settings service: answers GET /settings with the settings JSON that ships
// with the game (Resources/GameSettings.json); the build flags the game sends along are logged.
using System;
using System.IO;
using UnityEngine;

public static class Settings
{
    public static void Register()
    {
        Backend.Route("settings", (request, body) =>
        {
            Console.WriteLine("[Backend] settings asked for" + request.Url.Query);
            string file = Path.Combine(Engine.resourcesPath, "GameSettings.json");
            return File.Exists(file) ? (200, File.ReadAllText(file)) : (404, "no settings");
        });
    }
}
