/*
 * Shows one ITimelineItem as a block whose width encodes its duration, and passes resizes, drags,
 * edits and removal back to the owning TimelineUi. Setup(timeline, item) must run before the
 * parameterless Setup or Initialize, since both read Item.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimelineItemUi : BaseComponent
{
    public TimelineUi Timeline { get; private set; }
    public ITimelineItem Item { get; private set; }

    [SerializeField]
    private Text title;

    [SerializeField]
    private Text duration;

    [SerializeField]
    private Button editButton;

    [SerializeField]
    private LayoutElement layout;

    [SerializeField]
    private ResizePanel resizer;

    private int dragIndex = -1;

    public void Initialize(ITimelineContainer itemsContainer)
    {
        itemsContainer.AddToTimeline(Item);
        Item.Initialize(itemsContainer);

        Setup();
    }

    public void Edit()
    {
        Item.OpenEditor();
    }

    public void Setup(TimelineUi timeline, ITimelineItem item)
    {
        Timeline = timeline;
        Item = item;
        Item.OnChange = OnItemUpdate;

        Setup();
    }

    public void Setup()
    {
        // The width is the offset plus duration times unit: an offset of 20, a unit of 10 and a
        // duration of 3 give 50. Setting minWidth to the offset makes the narrowest block stand
        // for a duration of zero.
        layout.preferredWidth = ComponentSingleton<TimelineManager>.Instance.TimeUnitOffset + Item.Duration * ComponentSingleton<TimelineManager>.Instance.TimeUnit;
        layout.minWidth = ComponentSingleton<TimelineManager>.Instance.TimeUnitOffset;
        title.text = Item.Name;
        resizer.Resizable = Item.Resizable;
        duration.text = Item.Resizable ? Timer.FormatSeconds(Item.Duration) : "";
    }

    private void OnItemUpdate()
    {
        Setup();
    }

    public void OnResized(Vector2 size)
    {
        // Reverses Setup using the width that ResizePanel has already written. A width of 80 gives
        // (80-20)/10 = 6, and any width below the offset gives 0.
        Item.Duration = Mathf.Max((layout.preferredWidth - ComponentSingleton<TimelineManager>.Instance.TimeUnitOffset) / ComponentSingleton<TimelineManager>.Instance.TimeUnit, 0);
        duration.text = Timer.FormatSeconds(Item.Duration);
    }

    public void OnDragStart(int index)
    {
        dragIndex = index;
        editButton.interactable = false;
    }

    public void OnDragEnd(int index)
    {
        // The index saved in OnDragStart is used as the current position; it is -1 if no drag was
        // started.
        Timeline.ItemMoved(this, dragIndex, index);
        dragIndex = -1;
        editButton.interactable = true;
    }

    public void Remove()
    {
        Timeline.RemoveItem(Item);
        DestroyImmediate(gameObject);
    }
}
