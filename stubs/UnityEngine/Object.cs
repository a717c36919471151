// Stand-in for Unity's UnityEngine.Object: cloning, destroying and finding the engine's objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    public string name;

    internal bool destroyed;

    public static T Instantiate<T>(T original) where T : Object
    {
        return Instantiate(original, null);
    }

    /// <summary>
    /// The rotation is ignored here; Unity applies it to the clone.
    /// </summary>
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
    {
        return Instantiate(original, (Vector3?)position);
    }

    /// <summary>
    /// Destroys at once here; Unity delays Destroy until the frame's end.
    /// </summary>
    public static void Destroy(Object obj)
    {
        DestroyImmediate(obj);
    }

    public static void DestroyImmediate(Object obj)
    {
        GameObject gameObject = (GameObject)obj;
        gameObject.transform.SetParent(null);
        gameObject.Destroy();
    }

    public static T[] FindObjectsOfType<T>() where T : Object
    {
        return FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
    }

    public static Object[] FindObjectsOfType(Type type)
    {
        return Engine.Components.Where(component => type.IsInstanceOfType(component) && component.gameObject.activeInHierarchy).ToArray();
    }

    private static T Instantiate<T>(T original, Vector3? position) where T : Object
    {
        GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
        Dictionary<Object, Object> clones = new Dictionary<Object, Object>();
        GameObject clone = source.Clone(clones);
        foreach (Component component in clones.Keys.OfType<Component>().ToList())
        {
            GameObject.CopyFields(component, clones[component], clones);
        }
        clone.transform.position = position ?? source.transform.position;
        clone.SetActive(source.activeSelf);
        return (T)clones[original];
    }
}
