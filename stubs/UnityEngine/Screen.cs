// Stand-in for Unity's Screen: a window of the size SCREEN_SIZE names (WIDTHxHEIGHT, 1024x768 by default),
// read as the game asks, so a start at another size (or a change while running) lays the UI out anew.
using System;

namespace UnityEngine
{
    public sealed class Screen
    {
        Screen()
        {
        }

        public static int width { get { return Size(0, 1024); } }
        public static int height { get { return Size(1, 768); } }
        public static bool fullScreen { get; set; }

        static int Size(int part, int fallback)
        {
            string[] size = (Environment.GetEnvironmentVariable("SCREEN_SIZE") ?? string.Empty).Split('x');
            int value;
            return size.Length == 2 && int.TryParse(size[part], out value) && value > 0 ? value : fallback;
        }
    }
}
