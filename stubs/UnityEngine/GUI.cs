// Stand-in for Unity's GUI: there is no immediate-mode GUI, so a text field keeps its text.
using System;

namespace UnityEngine
{
    public class GUI
    {
        public static string TextField(Rect position, string text, int maxLength)
        {
            return text;
        }
    }
}
