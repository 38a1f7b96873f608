// Stand-in for Unity's TouchScreenKeyboard: there is no on-screen keyboard, so it is never done.
using System;

namespace UnityEngine
{
    public sealed class TouchScreenKeyboard
    {
        TouchScreenKeyboard(string text, TouchScreenKeyboardType keyboardType)
        {
            this.text = text;
            type = keyboardType;
        }

        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType)
        {
            return new TouchScreenKeyboard(text, keyboardType);
        }

        internal TouchScreenKeyboardType type;

        public string text { get; set; }
        public bool done { get; internal set; }
    }
}
