// Stand-in for Unity's EventSystem: nothing here casts rays at UI, so the pointer is never over it.
using System.Linq;

namespace UnityEngine.EventSystems;

public class EventSystem : MonoBehaviour
{
    public static EventSystem current => FindObjectsOfType<EventSystem>().FirstOrDefault();

    public bool IsPointerOverGameObject()
    {
        return false;
    }
}
