// Stand-in for Unity's TouchScreenKeyboard: there is no on-screen keyboard, so Open gives none (null);
// text typed at the host arrives as from a hardware keyboard, through Input.inputString.
using System;

namespace UnityEngine
{
    public sealed class TouchScreenKeyboard
    {
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType)
        {
            return null;
        }

        public string text { get; set; }
        public bool done { get; internal set; }
    }
}
