// Stand-in for Unity's Input, fed by the host: a key press is held for one frame (pressed again in the next
// frame it stays held, and is down only in its first), typed text lasts one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Input
    {
        static readonly HashSet<KeyCode> pending = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();
        static string pendingText = string.Empty;
        static int tapFrame = -10;
        static GameObject tapTarget;

        /// <summary>The object under the pointer: the one the host last tapped.</summary>
        public static GameObject pointerTarget { get; private set; }

        public static string inputString { get; private set; } = string.Empty;

        /// <summary>One press of the key in the next frame: held that frame, released the one after.</summary>
        public static void PressKey(KeyCode key) { pending.Add(key); }

        /// <summary>Characters typed in the next frame.</summary>
        public static void TypeText(string text) { pendingText += text; }

        /// <summary>A touch down on the object in the next frame and up in the one after.</summary>
        public static void Tap(GameObject target)
        {
            tapTarget = target;
            tapFrame = Time.frameCount + 1;
        }

        internal static void BeginFrame()
        {
            if (Time.frameCount == tapFrame) pointerTarget = tapTarget;
            released.Clear();
            released.UnionWith(held);
            held.Clear();
            held.UnionWith(pending);
            down.Clear();
            down.UnionWith(held);
            down.ExceptWith(released);
            released.ExceptWith(held);
            pending.Clear();
            inputString = pendingText;
            pendingText = string.Empty;
        }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return released.Contains(key); }

        public static bool GetMouseButtonDown(int button) { return button == 0 && Time.frameCount == tapFrame; }
        public static bool GetMouseButton(int button) { return GetMouseButtonDown(button); }

        /// <summary>Screen position of the pointer: the middle of the screen; what lies under it is pointerTarget.</summary>
        public static Vector3 mousePosition { get { return new Vector3(Screen.width / 2f, Screen.height / 2f, 0); } }

        public static float GetAxis(string axisName)
        {
            if (axisName == "Horizontal") return (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0);
            if (axisName == "Vertical") return (GetKey(KeyCode.UpArrow) ? 1 : 0) - (GetKey(KeyCode.DownArrow) ? 1 : 0);
            return 0;
        }
    }
}
