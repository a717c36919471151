// Stand-in for Unity's UI InputField.
namespace UnityEngine.UI;

public class InputField : Selectable
{
    public string text = "";
}
