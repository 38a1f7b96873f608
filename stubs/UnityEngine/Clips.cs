// Stand-in for Unity's AnimationClip and AudioClip: named assets with no art. Which events an
// animation clip fires and when is data the game needs: Resources/AnimationClips.json gives, by clip
// name, its length and its events (method and time, in seconds of the clip); a clip it doesn't list
// is blank (no length, no events).
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine
{
    public sealed class AnimationClip : Object
    {
        static Dictionary<string, JsonElement> data;
        float lengthValue;
        List<(float time, string method)> eventList;

        public AnimationClip()
        {
            name = "";
        }

        /// <summary>Reads this clip's entry of the clip data, once.</summary>
        void Load()
        {
            if (eventList != null) return;
            if (data == null)
            {
                TextAsset file = TextAsset.Load("AnimationClips");
                data = file != null ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(file.text) : new Dictionary<string, JsonElement>();
            }
            eventList = new List<(float, string)>();
            if (!data.TryGetValue(name, out JsonElement clip)) return;
            lengthValue = clip.GetProperty("length").GetSingle();
            if (clip.TryGetProperty("events", out JsonElement events))
                foreach (JsonElement e in events.EnumerateArray()) eventList.Add((e.GetProperty("time").GetSingle(), e.GetProperty("method").GetString()));
            eventList.Sort((a, b) => a.time.CompareTo(b.time));
        }

        internal float length { get { Load(); return lengthValue; } }

        /// <summary>The clip's events in the order of their times.</summary>
        internal List<(float time, string method)> events { get { Load(); return eventList; } }
    }

    public sealed class AudioClip : Object
    {
        internal AudioClip()
        {
            name = "";
        }
    }
}
