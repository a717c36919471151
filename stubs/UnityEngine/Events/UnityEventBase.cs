// Stand-in for Unity's UnityEventBase: listeners that Instantiate moves to the clones.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events;

public abstract class UnityEventBase
{
    internal readonly List<Delegate> Calls = new List<Delegate>();

    /// <summary>
    /// Copies runtime listeners, unlike Unity, whose Instantiate keeps only persistent listeners.
    /// </summary>
    internal UnityEventBase Clone(Dictionary<Object, Object> clones)
    {
        UnityEventBase clone = (UnityEventBase)Activator.CreateInstance(GetType());
        foreach (Delegate call in Calls)
        {
            clone.Calls.Add(call.Target is Object target && clones.TryGetValue(target, out Object moved)
                ? Delegate.CreateDelegate(call.GetType(), moved, call.Method)
                : call);
        }
        return clone;
    }
}
