/*
 * A resizable timeline item named Wait whose duration starts at 1 when OnCreate runs; every set of
 * Duration, even to the same value, calls OnChange, and OpenEditor hands the item to the first
 * TimelineItemEditor, active or not, under the TimelineManager's editor container.
 */
using System;

public class PatrolWait : ITimelineItem
{
    private float duration;

    public string Name => "Wait";

    public bool Resizable => true;

    public Action OnChange { get; set; }

    public ITimelineContainer Container { get; private set; }

    public float Duration
    {
        get => duration;
        set
        {
            duration = value;
            OnChange?.Invoke();
        }
    }

    public void OnCreate()
    {
        Duration = 1;
    }

    public void Initialize(ITimelineContainer container)
    {
        Container = container;
    }

    public void OpenEditor()
    {
        ComponentSingleton<TimelineManager>.Instance.ItemEditorContainer.GetComponentInChildren<TimelineItemEditor>(true).Open(this);
    }
}
