// Stand-in for Unity's CanvasGroup.
namespace UnityEngine;

public class CanvasGroup : Behaviour
{
    public float alpha = 1;
    public bool interactable = true;
    public bool blocksRaycasts = true;
}
