// Stand-in for Unity's enums KeyCode, CameraClearFlags, NetworkReachability, TextAnchor and TouchScreenKeyboardType:
// the values the game names, with Unity's numbers.
using System;

namespace UnityEngine
{
    public enum KeyCode
    {
        Tab = 9,
        Return = 13,
        Escape = 27,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        RightShift = 303,
        LeftShift = 304,
        JoystickButton0 = 330,
        JoystickButton4 = 334,
        JoystickButton5 = 335
    }

    public enum CameraClearFlags
    {
        Depth = 3
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaLocalAreaNetwork = 2
    }

    /// <summary>Only copied from one text mesh to another.</summary>
    public enum TextAnchor
    {
    }

    public enum TouchScreenKeyboardType
    {
        Default = 0,
        NumberPad = 4
    }
}
