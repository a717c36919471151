// Stand-in for Unity's Mathf.
using System;

namespace UnityEngine;

public static class Mathf
{
    /// <summary>
    /// Unlike Unity's Clamp, throws if min exceeds max.
    /// </summary>
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);

    public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);

    public static float Max(float a, float b) => Math.Max(a, b);

    public static float Floor(float value) => MathF.Floor(value);
}
