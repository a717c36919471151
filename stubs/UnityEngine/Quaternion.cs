// Stand-in for Unity's Quaternion: only the rotation that leaves things as they are.
namespace UnityEngine;

public struct Quaternion
{
    public static Quaternion identity => new Quaternion();
}
