// Stand-in for Unity's Screen: a fixed-size window, 1024x768 unless set from inside the stubs.
using System;

namespace UnityEngine
{
    public sealed class Screen
    {
        Screen()
        {
        }

        public static int width { get; internal set; } = 1024;
        public static int height { get; internal set; } = 768;
        public static bool fullScreen { get; set; }
    }
}
