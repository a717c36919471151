// Stand-in for Unity's Component: its object, and the messages the engine sends it by name.
using System;
using System.Reflection;

namespace UnityEngine;

public class Component : Object
{
    private bool awoken;

    public GameObject gameObject { get; internal set; }

    public Transform transform => gameObject.transform;

    public T GetComponent<T>()
    {
        return gameObject.GetComponent<T>();
    }

    public T GetComponentInChildren<T>(bool includeInactive = false)
    {
        if (!includeInactive && !gameObject.activeInHierarchy)
        {
            return default;
        }

        T found = GetComponent<T>();
        foreach (Transform child in transform)
        {
            if (found == null)
            {
                found = child.GetComponentInChildren<T>(includeInactive);
            }
        }

        return found;
    }

    internal void Activate()
    {
        if (!awoken)
        {
            awoken = true;
            Send("Awake");
        }
        if (!(this is Behaviour behaviour) || behaviour.enabled)
        {
            Send("OnEnable");
        }
    }

    /// <summary>
    /// Only OnDestroy is sent here, unlike Unity, which first sends OnDisable to an enabled
    /// behaviour on an active object.
    /// </summary>
    internal void Destroy()
    {
        if (awoken)
        {
            Send("OnDestroy");
        }
        destroyed = true;
        Engine.Components.Remove(this);
    }

    internal void Send(string message)
    {
        for (Type type = GetType(); type != typeof(Component); type = type.BaseType)
        {
            MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            if (method != null)
            {
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
                return;
            }
        }
    }
}
