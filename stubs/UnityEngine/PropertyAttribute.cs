// Stand-in for Unity's PropertyAttribute: an inspector hint.
using System;

namespace UnityEngine;

public abstract class PropertyAttribute : Attribute
{
}
