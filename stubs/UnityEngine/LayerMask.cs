// Stand-in for Unity's LayerMask.
namespace UnityEngine;

public struct LayerMask
{
}
