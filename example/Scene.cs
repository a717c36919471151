/*
 * Builds the whole test scene in code: cameras, event system, the patrol canvas with its settings,
 * the timeline canvas with its manager and menu, and a unit that patrols. Everything is made under
 * a root that stays inactive while private serialized fields are filled through reflection. The
 * root is switched on only at the end, so components start with their references already set.
 * Templates sit under an inactive Prefabs object, which keeps them out of FindObjectsOfType
 * results.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Scene
{
    public Scene()
    {
        Engine.Reset();
        Transform root = new GameObject("Scene").transform;
        // A component added to an object that is not active in the hierarchy is not activated yet,
        // so nothing here wakes before its fields are wired.
        root.gameObject.SetActive(false);
        Transform prefabs = Make("Prefabs", root).transform;
        // Prefabs stays inactive even after the root is switched on, so its templates never
        // activate.
        prefabs.gameObject.SetActive(false);

        Make<Camera>(root).gameObject.tag = "MainCamera";
        CameraManager cameraManager = Make<CameraManager>(root);
        // The UI camera is a second Camera on the CameraManager's own object, apart from the one
        // tagged MainCamera.
        cameraManager.UiCamera = cameraManager.gameObject.AddComponent<Camera>();
        Make<EventSystem>(root);

        GameObject patrolCanvas = Make("Patrol Canvas", root);
        PatrolEditorSettings settings = patrolCanvas.AddComponent<PatrolEditorSettings>();
        settings.Canvas = patrolCanvas.AddComponent<Canvas>();
        settings.CanvasGroup = patrolCanvas.AddComponent<CanvasGroup>();
        settings.ToggleGroup = patrolCanvas.AddComponent<ToggleGroup>();
        settings.SortingLayer = "Default";
        settings.LineMaterial = new Material { mainTexture = new Texture() };
        settings.WaypointEditorPrefab = MakeWaypointEditor(prefabs);

        GameObject timelineCanvas = Make("Timeline Canvas", root);
        TimelineManager timelineManager = timelineCanvas.AddComponent<TimelineManager>();
        // mainCanvas is a separate CanvasGroup under the root, not a component of the timeline
        // canvas.
        Set(timelineManager, "mainCanvas", Make<CanvasGroup>(root));
        Set(timelineManager, "timeUnit", 40);
        Set(timelineManager, "timeUnitOffset", 20);
        Set(timelineManager, "canvas", timelineCanvas.AddComponent<Canvas>());
        Set(timelineManager, "timelineContainer", Make("Timelines", timelineCanvas.transform).transform);
        Transform itemEditorContainer = Make("Item Editors", timelineCanvas.transform).transform;
        Set(timelineManager, "itemEditorContainer", itemEditorContainer);
        Set(timelineManager, "timelineUiPrefab", MakeTimelineUi(prefabs));
        TimelineContextMenu timelineMenu = Make<TimelineContextMenu>(timelineCanvas.transform);
        Set(timelineMenu, "itemContainer", Make("Items", timelineMenu.transform).transform);
        TimelineContextItem contextItem = Make<TimelineContextItem>(prefabs);
        Set(contextItem, "text", contextItem.gameObject.AddComponent<Text>());
        Set(timelineMenu, "itemPrefab", contextItem);
        Set(timelineManager, "timelineMenu", timelineMenu);
        TimelineItemEditor itemEditor = Make<TimelineItemEditor>(itemEditorContainer);
        // The single item editor starts hidden; TimelineItemEditor.Open shows it and Close hides
        // it, so State lists "editing" only while it is open.
        itemEditor.gameObject.SetActive(false);
        Set(itemEditor, "title", Make<Text>(itemEditor.transform));
        Set(itemEditor, "duration", Make<InputField>(itemEditor.transform));

        GameObject unit = Make("Unit", root);
        unit.transform.position = new Vector3(2, 0);
        unit.AddComponent<Mover>();
        Patroller = unit.AddComponent<Patroller>();
        // Mover, Patroller and PatrolEditor are added in this order and are activated in this
        // order when the root is switched on.
        PatrolEditor = unit.AddComponent<PatrolEditor>();

        // Activation now spreads to every descendant that is active in the hierarchy, which skips
        // Prefabs and the hidden item editor.
        root.gameObject.SetActive(true);
    }

    public Patroller Patroller { get; }

    public PatrolEditor PatrolEditor { get; }

    private static WaypointEditor MakeWaypointEditor(Transform prefabs)
    {
        WaypointEditor editor = Make<WaypointEditor>(prefabs);
        Transform transform = editor.transform;
        // The cast holds because Make gives every object a RectTransform.
        editor.RectTransform = (RectTransform)transform;
        editor.speedMenu = Make<Dropdown>(transform);
        editor.PreviousButton = Make<Button>(transform);
        editor.MoveButton = Make<Button>(transform);
        editor.RemoveButton = Make<Button>(transform);
        editor.InvalidOverlay = Make<Image>(transform);
        editor.LeftAnchor = Make("Left Anchor", transform).transform;
        editor.LeftAnchor.position = new Vector3(-0.5f, 0);
        editor.RightAnchor = Make("Right Anchor", transform).transform;
        editor.RightAnchor.position = new Vector3(0.5f, 0);
        Set(editor, "openToggle", Make<Toggle>(transform));
        Set(editor, "group", Make<CanvasGroup>(transform));
        return editor;
    }

    private static TimelineUi MakeTimelineUi(Transform prefabs)
    {
        TimelineUi timeline = Make<TimelineUi>(prefabs);
        Set(timeline, "container", Make("Items", timeline.transform).transform);
        Set(timeline, "contextMenuContainer", Make("Menu", timeline.transform).transform);
        Set(timeline, "title", Make<Text>(timeline.transform));

        // The item template is wired both ways: the item knows its layout and resizer, and the
        // resizer resizes the item's transform through the same LayoutElement.
        TimelineItemUi item = Make<TimelineItemUi>(prefabs);
        LayoutElement layout = item.gameObject.AddComponent<LayoutElement>();
        ResizePanel resizer = item.gameObject.AddComponent<ResizePanel>();
        Set(item, "title", Make<Text>(item.transform));
        Set(item, "duration", Make<Text>(item.transform));
        Set(item, "editButton", Make<Button>(item.transform));
        Set(item, "layout", layout);
        Set(item, "resizer", resizer);
        Set(resizer, "panel", item.transform);
        Set(resizer, "layout", layout);
        Set(resizer, "image", Make<Image>(item.transform));
        // Set parses this string into the field's enum type.
        Set(resizer, "resizeType", "Horizontal");
        // Width is kept between 20 and 400.
        Set(resizer, "minSize", new Vector2(20, 0));
        Set(resizer, "maxSize", new Vector2(400, 400));
        resizer.OnResize = new Vector2Event();
        // Each resize reports its new size to the item through OnResized.
        resizer.OnResize.AddListener(item.OnResized);
        Set(timeline, "itemUiPrefab", item);
        return timeline;
    }

    /// <summary>
    /// Every object gets a RectTransform; SetParent with false keeps its local values under the new
    /// parent.
    /// </summary>
    private static GameObject Make(string name, Transform parent)
    {
        GameObject gameObject = new GameObject(name, typeof(RectTransform));
        gameObject.transform.SetParent(parent, false);
        return gameObject;
    }

    /// <summary>
    /// Names the child after the component type, e.g. Make&lt;Text&gt;(t) makes a child "Text"
    /// holding a Text.
    /// </summary>
    private static T Make<T>(Transform parent) where T : Component
    {
        return Make(typeof(T).Name, parent).AddComponent<T>();
    }

    /// <summary>
    /// Writes a non-public instance field by name. For an enum field the value must be a string
    /// naming a member, e.g. "Horizontal"; any other value is stored as given and must fit the
    /// field's type.
    /// </summary>
    private static void Set(object target, string field, object value)
    {
        FieldInfo info = target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic);
        info.SetValue(target, info.FieldType.IsEnum ? Enum.Parse(info.FieldType, (string)value) : value);
    }
}
