/*
 * Reflection and extension helpers: finding types assignable to T across loaded assemblies,
 * snapping a vector down to a per-axis grid, and choosing a dropdown entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Utils
{
    /// <summary>
    /// T itself is included when it passes the filters; concreteOnly also requires a public
    /// parameterless constructor.
    /// </summary>
    public static IEnumerable<Type> GetImplementingInterface<T>(bool concreteOnly, bool publicOnly)
    {
        return AppDomain.CurrentDomain.GetAssemblies()
            .SelectMany(assembly => assembly.GetTypes())
            .Where(type => typeof(T).IsAssignableFrom(type)
                && (!publicOnly || type.IsVisible)
                && (!concreteOnly || !type.IsAbstract && !type.IsInterface && !type.ContainsGenericParameters
                    && type.GetConstructor(Type.EmptyTypes) != null));
    }

    /// <summary>
    /// Example: (2.7, -0.3, 5) with step (1, 0.5, 0) gives (2, -0.5, 5); a zero step leaves its
    /// axis unchanged.
    /// </summary>
    public static Vector3 FloorTo(this Vector3 value, Vector3 step)
    {
        return new Vector3(FloorTo(value.x, step.x), FloorTo(value.y, step.y), FloorTo(value.z, step.z));
    }

    public static void SelectItem(this Dropdown dropdown, int index)
    {
        dropdown.value = index;
    }

    private static float FloorTo(float value, float step)
    {
        return step == 0 ? value : Mathf.Floor(value / step) * step;
    }
}
