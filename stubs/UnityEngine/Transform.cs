// Stand-in for Unity's Transform: a place relative to its parent, and the children under it.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public class Transform : Component, IEnumerable
{
    private readonly List<Transform> children = new List<Transform>();

    [SerializeField]
    private Vector3 localPosition;

    public Vector3 localScale = Vector3.one;

    public Transform parent { get; private set; }

    public int childCount => children.Count;

    /// <summary>
    /// World position is the parent's position plus the local offset, unlike Unity, which also
    /// applies the parent's rotation and scale.
    /// </summary>
    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + localPosition;
        set => localPosition = parent == null ? value : value - parent.position;
    }

    public void SetParent(Transform newParent, bool worldPositionStays = true)
    {
        Vector3 worldPosition = position;
        parent?.children.Remove(this);
        parent = newParent;
        parent?.children.Add(this);
        if (worldPositionStays)
        {
            position = worldPosition;
        }
    }

    public int GetSiblingIndex()
    {
        return parent == null ? 0 : parent.children.IndexOf(this);
    }

    public void SetSiblingIndex(int index)
    {
        if (parent != null)
        {
            parent.children.Remove(this);
            parent.children.Insert(Mathf.Clamp(index, 0, parent.children.Count), this);
        }
    }

    public IEnumerator GetEnumerator()
    {
        for (int index = 0; index < children.Count; index++)
        {
            yield return children[index];
        }
    }
}
