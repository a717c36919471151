// Stand-in for Vectrosity's VectorLine: it draws nothing, but keeps the lines drawn so the host can show them.
using System.Collections.Generic;
using UnityEngine;

namespace Vectrosity;

public class VectorLine
{
    public static readonly List<VectorLine> Drawn = new List<VectorLine>();

    public List<Vector3> points3;
    public Material material;

    public VectorLine(string name, List<Vector3> points, Texture texture, float width)
    {
        while (points.Count < points.Capacity)
        {
            points.Add(Vector3.zero);
        }
        points3 = points;
    }

    public static Canvas canvas { get; } = new GameObject("VectorCanvas", typeof(Canvas)).GetComponent<Canvas>();

    /// <summary>
    /// Does nothing here; Vectrosity sets the camera used for 3D lines.
    /// </summary>
    public static void SetCamera3D(Camera camera)
    {
    }

    public static void Destroy(List<VectorLine> lines)
    {
        Drawn.RemoveAll(lines.Contains);
    }

    public static void Destroy(ref VectorLine line)
    {
        Drawn.Remove(line);
        line = null;
    }

    public void Draw3D()
    {
        if (!Drawn.Contains(this))
        {
            Drawn.Add(this);
        }
    }
}
