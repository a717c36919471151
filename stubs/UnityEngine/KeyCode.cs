// Stand-in for Unity's KeyCode, with Unity's numbers.
namespace UnityEngine;

public enum KeyCode
{
    Escape = 27,
    Mouse0 = 323,
    Mouse1 = 324
}
