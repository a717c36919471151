/*
 * Instance searches active objects on every access and returns the first T, or null.
 */
using System.Linq;

public class ComponentSingleton<T> : BaseComponent where T : ComponentSingleton<T>
{
    public static T Instance => FindObjectsOfType<T>().FirstOrDefault();

    public static bool HasInstance()
    {
        return Instance != null;
    }
}
