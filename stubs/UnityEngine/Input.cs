// Stand-in for Unity's Input: the host moves the pointer and presses keys for the coming frame.
using System.Collections.Generic;

namespace UnityEngine;

public static class Input
{
    private static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

    public static Vector3 mousePosition;

    public static void Press(KeyCode key)
    {
        pressed.Add(key);
    }

    public static bool GetMouseButtonDown(int button)
    {
        return pressed.Contains(KeyCode.Mouse0 + button);
    }

    public static bool GetKeyUp(KeyCode key)
    {
        return pressed.Contains(key);
    }

    public static void ResetInputAxes()
    {
        pressed.Clear();
    }
}
