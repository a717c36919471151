/*
 * Resizes a panel by dragging this handle. Pointer down records the panel size and the pointer
 * position in the panel's local space. Each drag sets the size to that start size plus the pointer
 * offset, limited to the axes chosen by resizeType and clamped to the optional min and max. Every
 * handler does nothing while Resizable is false. The handle image shows hoverColor on enter and
 * keeps it until the drag has ended and the pointer has left.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
public class ResizePanel : BaseComponent, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    [SerializeField]
    private RectTransform panel;

    [SerializeField]
    private LayoutElement layout;

    [SerializeField]
    private Image image;
    
    [SerializeField]
    private ResizeType resizeType = ResizeType.Both;

    [SerializeField]
    private bool enforceMinSize = true;

    [SerializeField]
    private Vector2 minSize = new Vector2(100, 100);

    [SerializeField]
    private bool enforceMaxSize = true;

    [SerializeField]
    private Vector2 maxSize = new Vector2(400, 400);

    [SerializeField]
    private Color hoverColor;
    
    public Vector2Event OnResize;

    private Color defaultColor = Color.white;

    private Vector2 originalLocalPointerPosition;
    private Vector2 originalSizeDelta;

    private bool resizing;

    public bool Resizable { get; set; }

    protected override void OnAwake()
    {
        defaultColor = image.color;
    }

    public void OnPointerDown(PointerEventData data)
    {
        if(!Resizable)
        {
            return;
        }

        originalSizeDelta = panel.sizeDelta;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(panel, data.position, data.pressEventCamera, out originalLocalPointerPosition);
        
        layout.preferredWidth = panel.sizeDelta.x;
    }

    public void OnDrag(PointerEventData data)
    {
        if (!Resizable || panel == null)
        {
            return;
        }

        Vector2 localPointerPosition;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(panel, data.position, data.pressEventCamera, out localPointerPosition);
        Vector3 offsetToOriginal = localPointerPosition - originalLocalPointerPosition;
        
        Vector2 sizeDelta = Vector2.zero;

        switch (resizeType)
        {
            case ResizeType.Both:
                // Local y grows upward, so y is negated and dragging down enlarges the height.
                // Example: a start size of (200,150) and an offset of (30,-20) give (230,170),
                // which lies inside the default 100–400 limits.
                sizeDelta = originalSizeDelta + new Vector2(offsetToOriginal.x, -offsetToOriginal.y);
                break;

            case ResizeType.Horizontal:
                sizeDelta = originalSizeDelta + new Vector2(offsetToOriginal.x, 0);
                break;

            case ResizeType.Vertical:
                sizeDelta = originalSizeDelta + new Vector2(0, -offsetToOriginal.y);
                break;
        }

        // A disabled limit falls back to 0 at the bottom or float.MaxValue at the top.
        sizeDelta = new Vector2(Mathf.Clamp(sizeDelta.x, enforceMinSize ? minSize.x : 0, enforceMaxSize ? maxSize.x : float.MaxValue), Mathf.Clamp(sizeDelta.y, enforceMinSize ? minSize.y : 0, enforceMaxSize ? maxSize.y : float.MaxValue));

        layout.preferredWidth = sizeDelta.x;
        // This is the old size minus the new size, so a panel that grew reports negative values to
        // the OnResize listeners.
        Vector2 sizeDiff = panel.sizeDelta - sizeDelta;
        panel.sizeDelta = sizeDelta;
        resizing = true;

        OnResize.Invoke(sizeDiff);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (!Resizable)
        {
            return;
        }

        resizing = false;
        OnPointerExit(eventData);
    }
    
    public void OnPointerEnter(PointerEventData eventData)
    {
        if(!Resizable)
        {
            return;
        }

        image.color = hoverColor;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if(!Resizable)
        {
            return;
        }

        // During a drag the hover color stays even if the pointer leaves the handle. OnPointerUp
        // clears resizing and then calls this method to restore the default color.
        if(!resizing)
        {
            image.color = defaultColor;
        }
    }
    
    private enum ResizeType
    {
        Horizontal,
        Vertical,
        Both
    }
}
