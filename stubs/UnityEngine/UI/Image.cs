// Stand-in for Unity's UI Image.
namespace UnityEngine.UI;

public class Image : MonoBehaviour
{
    public Color color = Color.white;
}
