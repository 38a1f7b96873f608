// Stand-in for Unity's LayerMask: Unity's builtin layer names plus the game's own layers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        // Builtin layers have Unity's numbers; the game's user layers get fixed numbers from 8 on,
        // clear of 20-23, which the game uses directly for its players.
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        {
            { "Default", 0 },
            { "TransparentFX", 1 },
            { "Ignore Raycast", 2 },
            { "Water", 4 },
            { "UI", 5 },
            { "Scoreboard", 8 },
            { "IntroCube", 9 },
            { "Dallenex", 10 },
            { "Dallenex_Scroll", 11 },
        };




        // -1 for an unknown name, as in Unity.
        public static int NameToLayer(string layerName)
        {
            int layer;
            return layerName != null && layers.TryGetValue(layerName, out layer) ? layer : -1;
        }
    }
}
