// Stand-in for the Unity player's loop: the host runs frames (Start, Update, LateUpdate) and starts anew.
using System.Collections.Generic;
using System.Linq;
using Vectrosity;

namespace UnityEngine;

public static class Engine
{
    internal static readonly List<Component> Components = new List<Component>();

    public static void Frame()
    {
        List<MonoBehaviour> behaviours = Components.OfType<MonoBehaviour>().Where(Runs).ToList();
        foreach (MonoBehaviour behaviour in behaviours.Where(behaviour => !behaviour.started && Runs(behaviour)))
        {
            behaviour.started = true;
            behaviour.Send("Start");
        }
        foreach (MonoBehaviour behaviour in behaviours.Where(Runs))
        {
            behaviour.Send("Update");
        }
        foreach (MonoBehaviour behaviour in behaviours.Where(Runs))
        {
            behaviour.Send("LateUpdate");
        }
        Input.ResetInputAxes();
    }

    public static void Reset()
    {
        Components.Clear();
        Input.ResetInputAxes();
        Input.mousePosition = Vector3.zero;
        VectorLine.Drawn.Clear();
    }

    private static bool Runs(MonoBehaviour behaviour)
    {
        return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
    }
}
