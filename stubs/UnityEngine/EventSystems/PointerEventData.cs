// Stand-in for Unity's PointerEventData.
namespace UnityEngine.EventSystems;

public class PointerEventData
{
    public Vector2 position;
    public Camera pressEventCamera;
}
