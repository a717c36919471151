// Stand-in for Unity's UI ToggleGroup.
namespace UnityEngine.UI;

public class ToggleGroup : MonoBehaviour
{
}
