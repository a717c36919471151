// Stand-in for Unity's UI Dropdown: the index of the item it shows.
namespace UnityEngine.UI;

public class Dropdown : Selectable
{
    public int value;
}
