// Stand-in for the game's settings service: answers GET /settings with the settings JSON that ships
// with the game (Resources/GameSettings.json, read as the engine reads it, the backend's port filled
// in); the build flags the game sends along are logged.
using System;
using UnityEngine;

public static class Settings
{
    public static void Register()
    {
        Backend.Route("settings", (request, body) =>
        {
            Console.WriteLine("[Backend] settings asked for" + request.Url.Query);
            TextAsset settings = TextAsset.Load("GameSettings");
            return settings != null ? (200, settings.text) : (404, "no settings");
        });
    }
}
