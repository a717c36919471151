/*
 * Reports a mouse press this frame, optionally only when not over UI, and can consume it by
 * resetting input for later checks.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public static class MouseHelper
{
    public static bool GetMouseButtonDown(MouseButton button, bool overUi, bool consume)
    {
        bool down = Input.GetMouseButtonDown((int)button) && (overUi || !EventSystem.current.IsPointerOverGameObject());
        if (down && consume)
        {
            Input.ResetInputAxes();
        }

        return down;
    }
}
