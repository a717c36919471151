// Stand-in for Unity's UI Selectable: what the user can press or pick.
namespace UnityEngine.UI;

public class Selectable : MonoBehaviour
{
    public bool interactable = true;
}
