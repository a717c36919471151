// Stand-in for Unity's UnityEvent<T>.
using System;
using System.Linq;

namespace UnityEngine.Events;

public class UnityEvent<T> : UnityEventBase
{
    public void AddListener(Action<T> call)
    {
        Calls.Add(call);
    }

    public void Invoke(T arg)
    {
        foreach (Action<T> call in Calls.ToList())
        {
            call(arg);
        }
    }
}
