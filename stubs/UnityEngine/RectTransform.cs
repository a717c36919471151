// Stand-in for Unity's RectTransform: the rectangle of a UI object.
namespace UnityEngine;

public class RectTransform : Transform
{
    public Vector2 sizeDelta;
    public Vector2 anchoredPosition;
    public Vector2 offsetMin;
    public Vector2 offsetMax;
}
