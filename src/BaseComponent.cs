/*
 * Base for the game's components: Unity's Awake runs OnAwake then OnCreate, and quitting sets a
 * shared ApplicationClosing flag.
 */
using UnityEngine;

public class BaseComponent : MonoBehaviour
{
    protected static bool ApplicationClosing { get; private set; }

    private void Awake()
    {
        OnAwake();
        OnCreate();
    }

    protected virtual void OnAwake()
    {
    }

    protected virtual void OnCreate()
    {
    }

    private void OnApplicationQuit()
    {
        ApplicationClosing = true;
    }
}
