// Stand-in for Unity's RectTransformUtility: a screen point is a world point here.
namespace UnityEngine;

public static class RectTransformUtility
{
    public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera camera, out Vector2 localPoint)
    {
        localPoint = screenPoint - (Vector2)rect.position;
        return true;
    }
}
