// Stand-in for Unity's AnimationClip and AudioClip: named assets with no art. Which events an
// animation clip fires and when is data the game needs: Resources/AnimationClips.json gives, by clip
// name, its length and its events (method and time, in seconds of the clip); a clip it doesn't list
// is blank (no length, no events).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public sealed class AnimationClip : Object
    {
        static Dictionary<string, JsonElement> data;

        public AnimationClip()
        {
            name = "";
        }

        JsonElement? Data()
        {
            if (data == null)
            {
                string file = Path.Combine(Engine.resourcesPath, "AnimationClips.json");
                data = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file)) : new Dictionary<string, JsonElement>();
            }
            return data.TryGetValue(name, out JsonElement clip) ? clip : null;
        }

        internal float length { get { return Data() is JsonElement clip ? clip.GetProperty("length").GetSingle() : 0f; } }

        /// <summary>The clip's events in the order of their times: (time, method).</summary>
        internal List<(float time, string method)> events
        {
            get
            {
                List<(float, string)> list = new List<(float, string)>();
                if (Data() is JsonElement clip && clip.TryGetProperty("events", out JsonElement events))
                    foreach (JsonElement e in events.EnumerateArray()) list.Add((e.GetProperty("time").GetSingle(), e.GetProperty("method").GetString()));
                list.Sort((a, b) => a.Item1.CompareTo(b.Item1));
                return list;
            }
        }
    }

    public sealed class AudioClip : Object
    {
        internal AudioClip()
        {
            name = "";
        }
    }
}
