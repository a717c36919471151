/*
 * Singleton that opens one TimelineUi per ITimelineContainer and caches it in openedTimelines.
 * Opening a timeline hides the main canvas and the game GUI and shows the timeline canvas. Once
 * the last cached timeline is closed or deleted, Hide restores them. It also owns the add-item
 * menu, the list of item types offered in it, and the time unit and offset that TimelineItemUi
 * uses to convert between width and duration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public class TimelineManager : ComponentSingleton<TimelineManager>
{
    private readonly Dictionary<ITimelineContainer, TimelineUi> openedTimelines = new Dictionary<ITimelineContainer, TimelineUi>();

    private List<Type> itemMenus = new List<Type>();

    [SerializeField]
    private CanvasGroup mainCanvas;

    [SerializeField]
    private int timeUnit;

    [SerializeField]
    private int timeUnitOffset;

    [SerializeField]
    private Canvas canvas;

    [SerializeField]
    private RectTransform timelineContainer;

    [SerializeField]
    private RectTransform itemEditorContainer;

    [SerializeField]
    private TimelineUi timelineUiPrefab;

    [SerializeField]
    private TimelineContextMenu timelineMenu;

    public RectTransform ItemEditorContainer => itemEditorContainer;

    public void OpenTimelineMenu(TimelineUi ui, RectTransform container)
    {
        timelineMenu.Open(ui, container);
    }

    public void CloseTimelineMenu()
    {
        timelineMenu.Close();
    }

    public int TimeUnit => timeUnit;

    public int TimeUnitOffset => timeUnitOffset;

    public List<Type> ItemMenus => itemMenus;

    protected override void OnCreate()
    {
        canvas.enabled = false;
        // The menu offers the types that Utils.GetImplementingInterface returns for ITimelineItem.
        itemMenus = Utils.GetImplementingInterface<ITimelineItem>(true, true).ToList();
    }

    public ITimelineItem CreateItem(Type type)
    {
        // Returns null for a type that does not implement ITimelineItem. Otherwise it builds the
        // item through its parameterless constructor and runs its OnCreate.
        if (typeof(ITimelineItem).IsAssignableFrom(type))
        {
            ITimelineItem item = (ITimelineItem)Activator.CreateInstance(type);
            item.OnCreate();
            return item;
        }

        return null;
    }

    public void Hide()
    {
        mainCanvas.alpha = 1;
        mainCanvas.blocksRaycasts = true;
        canvas.enabled = false;
        
        GameConf.GuiEnabled = true;
    }

    public TimelineUi OpenTimeline(ITimelineContainer items)
    {
        mainCanvas.alpha = 0;
        mainCanvas.blocksRaycasts = false;

        // Entries whose container has no Parent are dropped before the lookup.
        CleanupTimelines();
        GameConf.GuiEnabled = false;
        canvas.enabled = true;

        TimelineUi timeline;
        // A cached timeline keeps its item blocks. Only the first open fills them through
        // SetItems, while every open refreshes the title.
        if (!openedTimelines.ContainsKey(items))
        {
            timeline = Instantiate(timelineUiPrefab);

            RectTransform rectTransform = timeline.transform as RectTransform;
            rectTransform.SetParent(timelineContainer);
            rectTransform.localScale = Vector3.one;

            openedTimelines.Add(items, timeline);
            timeline.SetItems(items);
        }
        else
        {
            timeline = openedTimelines[items];
        }
        timeline.Initialize();

        return timeline;
    }

    public void CloseTimeline(ITimelineContainer items)
    {
        if (openedTimelines.TryGetValue(items, out TimelineUi ui))
        {
            openedTimelines.Remove(items);
            ui.Destroy();
        }

        // This check runs even when the container had no timeline, so closing an unknown container
        // while none are open still hides the canvas.
        if (openedTimelines.Count == 0)
        {
            Hide();
        }
    }

    public void DeleteTimeline(ITimelineContainer items)
    {
        if (openedTimelines.TryGetValue(items, out TimelineUi ui))
        {
            openedTimelines.Remove(items);
            // Unlike CloseTimeline, this also removes every item from the container.
            ui.DeleteAndDestroy();
        }

        if (openedTimelines.Count == 0)
        {
            Hide();
        }
    }

    private void CleanupTimelines()
    {
        List<ITimelineContainer> containersToClean = new List<ITimelineContainer>();
        foreach (KeyValuePair<ITimelineContainer, TimelineUi> timelineKeyValue in openedTimelines)
        {
            if (timelineKeyValue.Key.Parent == null)
            {
                // Keys are collected here and removed after the loop, because a Dictionary can't
                // be modified while it is being enumerated.
                containersToClean.Add(timelineKeyValue.Key);
                DestroyImmediate(timelineKeyValue.Value.gameObject);
            }
        }

        foreach (ITimelineContainer container in containersToClean)
        {
            openedTimelines.Remove(container);
        }
    }
}
