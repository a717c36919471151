// Stand-in for Unity's RequireComponent: an editor hint.
using System;

namespace UnityEngine;

public class RequireComponent : Attribute
{
    public RequireComponent(Type type)
    {
    }
}
