// Stand-in for Unity's MonoBehaviour: a script, started before its first Update.
namespace UnityEngine;

public class MonoBehaviour : Behaviour
{
    internal bool started;
}
