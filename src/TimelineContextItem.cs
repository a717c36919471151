/*
 * Provides the timeline's add-item menu. On Start, TimelineContextMenu creates one
 * TimelineContextItem per type in TimelineManager.ItemMenus and then hides itself. Open hands the
 * TimelineUi to every item and moves the menu into the given container, stretched to fill it;
 * Close returns the menu to its earlier parent. Choosing an item asks that TimelineUi to create an
 * item of its type and then closes the menu through the manager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TimelineContextItem : BaseComponent
{
    [SerializeField]
    private Text text;

    private System.Type itemType;

    private TimelineUi timelineUi;

    public void Initialize(System.Type type)
    {
        itemType = type;
        // The label is the type name with every "Patrol" removed.
        text.text = type.Name.Replace("Patrol", "");
    }

    public void Open(TimelineUi ui)
    {
        timelineUi = ui;
    }

    public void CreateItem()
    {
        timelineUi.CreateItem(itemType);
        ComponentSingleton<TimelineManager>.Instance.CloseTimelineMenu();
    }
}

public class TimelineContextMenu : BaseComponent
{
    [SerializeField]
    private RectTransform itemContainer;

    [SerializeField]
    private TimelineContextItem itemPrefab;

    private Transform defaultParent;

    private List<TimelineContextItem> items = new List<TimelineContextItem>();

    private void Start()
    {
        foreach(System.Type itemMenuType in ComponentSingleton<TimelineManager>.Instance.ItemMenus)
        {
            TimelineContextItem newItemMenu = Instantiate(itemPrefab);
            newItemMenu.transform.SetParent(itemContainer);
            newItemMenu.transform.localScale = Vector3.one;
            newItemMenu.Initialize(itemMenuType);
            items.Add(newItemMenu);
        }
        gameObject.SetActive(false);
    }

    public void Open(TimelineUi ui, RectTransform container)
    {
        foreach(TimelineContextItem item in items)
        {
            item.Open(ui);
        }

        RectTransform rectTransform = transform as RectTransform;
        defaultParent = rectTransform.parent;
        rectTransform.SetParent(container);
        rectTransform.offsetMin = Vector2.zero;
        rectTransform.offsetMax = Vector2.zero;

        gameObject.SetActive(true);
    }

    public void Close()
    {
        // defaultParent is set only in Open, so Close expects Open to have run first.
        transform.SetParent(defaultParent);
        gameObject.SetActive(false);
    }
}
