// Stand-in for Unity's UI LayoutElement: at the end of a frame its width is laid out as preferred.
namespace UnityEngine.UI;

public class LayoutElement : MonoBehaviour
{
    public float preferredWidth;
    public float minWidth;

    private void LateUpdate()
    {
        RectTransform rect = (RectTransform)transform;
        rect.sizeDelta = new Vector2(preferredWidth, rect.sizeDelta.y);
    }
}
