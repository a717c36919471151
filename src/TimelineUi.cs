/*
 * Displays one ITimelineContainer as a row of TimelineItemUi blocks and passes edits on to the
 * container and to TimelineManager. SetItems rebuilds the blocks for existing items.
 * CreateItem(type) makes a new item through the manager, adds a block for it, and then adds the
 * item to the container through TimelineItemUi.Initialize. Close and Delete go through the
 * manager, which removes the cached entry and then calls Destroy or DeleteAndDestroy.
 */
using System.Linq;
using UnityEngine;

public class TimelineUi : BaseComponent
{
    [SerializeField]
    private RectTransform container;

    [SerializeField]
    private RectTransform contextMenuContainer;

    [SerializeField]
    private UnityEngine.UI.Text title;

    [SerializeField]
    private TimelineItemUi itemUiPrefab;

    private ITimelineContainer itemsContainer;

    public ITimelineContainer ItemsContainer => itemsContainer;

    public void Initialize()
    {
        title.text = itemsContainer.Name;
    }

    public void CreateItem(System.Type type)
    {
        ITimelineItem item = ComponentSingleton<TimelineManager>.Instance.CreateItem(type);
        if (item != null)
        {
            CreateItem(item);
        }
    }

    public void OpenItemMenu()
    {
        ComponentSingleton<TimelineManager>.Instance.OpenTimelineMenu(this, contextMenuContainer);
    }

    public void OpenSettings()
    {
        itemsContainer.Settings.OpenEditor();
    }

    public void Close()
    {
        ComponentSingleton<TimelineManager>.Instance.CloseTimeline(itemsContainer);
    }

    public void Delete()
    {
        ComponentSingleton<TimelineManager>.Instance.DeleteTimeline(itemsContainer);
    }

    public void Destroy()
    {
        Destroy(gameObject);
    }

    public void DeleteAndDestroy()
    {
        // The items are copied first because RemoveFromTimeline changes the collection being
        // looped over.
        foreach (ITimelineItem item in itemsContainer.TimelineItems.ToList())
        {
            itemsContainer.RemoveFromTimeline(item);
        }
        Destroy();
    }

    public TimelineItemUi SetItem(ITimelineItem item)
    {
        TimelineItemUi itemUi = Instantiate(itemUiPrefab);
        RectTransform itemUiTransform = itemUi.transform as RectTransform;
        itemUiTransform.SetParent(container);
        itemUiTransform.localScale = Vector3.one;
        // The block's ResizePanel reports its size changes to OnElementResized.
        itemUiTransform.GetComponentInChildren<ResizePanel>().OnResize.AddListener(OnElementResized);
        itemUi.Setup(this, item);

        return itemUi;
    }

    private void CreateItem(ITimelineItem item)
    {
        SetItem(item).Initialize(itemsContainer);
    }

    public void OnElementResized(Vector2 moved)
    {
        // moved is the old size minus the new size, so x > 0 means a block shrank. When the row is
        // scrolled left, it shifts right by that amount. Example: an x of -100 and a shrink of 30
        // give -70.
        if(container.anchoredPosition.x < 0 && moved.x > 0)
        {
            moved.y = 0;
            container.anchoredPosition += moved;
        }
    }

    public void SetItems(ITimelineContainer newItems)
    {
        // The children are copied into a list before DestroyImmediate removes them from the
        // container.
        foreach(RectTransform child in container.Cast<RectTransform>().ToList()) { DestroyImmediate(child.gameObject); }

        this.itemsContainer = newItems;
        foreach(ITimelineItem item in itemsContainer.TimelineItems)
        {
            SetItem(item);
        }
    }

    public void ItemMoved(TimelineItemUi timelineItemUi, int currentIndex, int newIndex)
    {
        if(itemsContainer.IsIndexValid(newIndex))
        {
            itemsContainer.MoveInTimeline(currentIndex, newIndex);
        }
    }

    public void RemoveItem(ITimelineItem item)
    {
        itemsContainer.RemoveFromTimeline(item);
    }
}
