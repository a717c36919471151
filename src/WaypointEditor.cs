/*
 * Widget for one PatrolWaypoint, created and owned by PatrolEditor. In Default mode it shows
 * buttons that depend on the waypoint's neighbours. In Placing, Inserting or Moving mode, Update
 * makes it follow the mouse, snaps and validates the position, commits it on a valid left click
 * and deletes the waypoint on a right click or Escape. Every commit, insert or delete goes to
 * PatrolEditor, which raises OnPatrolChanged so that all widgets refresh through
 * UpdateButtonsState.
 */
using UnityEngine;
using UnityEngine.UI;
using ZNT.LevelEditor;

public class WaypointEditor : BaseComponent
{
    public WaypointEditMode Mode = WaypointEditMode.Default;
    public PatrolEditor PatrolEditor;
    public RectTransform RectTransform;

    public Dropdown speedMenu;

    public Button PreviousButton;
    public Button NextButton;
    public Button MoveButton;
    public Button RemoveButton;
    public Image InvalidOverlay;

    public Transform LeftAnchor;
    public Transform RightAnchor;

    [SerializeField]
    private Toggle openToggle;

    [SerializeField]
    private CanvasGroup group;

    [System.NonSerialized]
    public PatrolWaypoint Waypoint;

    private Vector3 previousPlacingPosition;

    private bool isPositionValid = false;

    private int currentIndex;

    protected override void OnAwake()
    {
        InvalidOverlay.enabled = false;
        Open(false);
    }

    public void Start()
    {
        // Dropdown index 1 means Sprint and index 0 means any other speed, which matches
        // SetMoveSpeed.
        if (Waypoint.MoveSpeed != MoveSpeed.Sprint)
        {
            speedMenu.SelectItem(0);
        }
        else
        {
            speedMenu.SelectItem(1);
        }
        openToggle.group = ComponentSingleton<PatrolEditorSettings>.Instance.ToggleGroup;
    }

    public void Update()
    {
        if (Mode == WaypointEditMode.Default)
        {
            return;
        }

        Vector3 position = Camera.main.ScreenToWorldPoint(Input.mousePosition).FloorTo(new Vector3(0.25f, 1f));
        // Only x and y are kept, so the z of both positions becomes 0.
        Waypoint.Position = transform.position = new Vector2(position.x, position.y);

        // Validation reruns only when the snapped position has changed since the last frame;
        // otherwise the cached result is used.
        if (Waypoint.Position != previousPlacingPosition)
        {
            isPositionValid = PatrolWaypointValidator.Validate(PatrolEditor.Patroller, Waypoint.PreviousWaypoint, Waypoint);
            InvalidOverlay.enabled = !isPositionValid;
        }

        if (isPositionValid && MouseHelper.GetMouseButtonDown(MouseButton.Left, false, false))
        {
            // In Placing mode, a commit immediately inserts the next waypoint after this one. The
            // user therefore keeps adding points at the end until one is cancelled.
            if (Mode == WaypointEditMode.Placing)
            {
                SetWaypointPosition(transform.position);
                InsertWaypointAfter();
            }
            else
            {
                SetWaypointPosition(transform.position);
            }

            // Restores the sibling index saved by MoveWaypoint.
            RectTransform.SetSiblingIndex(currentIndex);
        }
        else if (MouseHelper.GetMouseButtonDown(MouseButton.Right, true, false) || Input.GetKeyUp(KeyCode.Escape))
        {
            // Cancelling deletes the waypoint in every editing mode, including Moving.
            DeleteWaypoint();
        }

        previousPlacingPosition = Waypoint.Position;
    }

    public void UpdateButtonsState()
    {
        switch (Mode)
        {
            case WaypointEditMode.Default:
                {
                    bool hasPrevious = Waypoint.PreviousWaypoint != null;
                    bool hasNext = Waypoint.NextWaypoint != null;
                    PreviousButton.gameObject.SetActive(hasPrevious);
                    // The first waypoint has no usable Move button, and its Remove button shows
                    // only when it is the only waypoint; Open pins it to the mover's position.
                    RemoveButton.gameObject.SetActive(hasPrevious || !hasNext);
                    MoveButton.interactable = hasPrevious;
                    ObjectSelectionManager.PreventSelection = false;
                }
                break;

            case WaypointEditMode.Placing:
            case WaypointEditMode.Inserting:
            case WaypointEditMode.Moving:
                {
                    openToggle.gameObject.SetActive(false);
                    MoveButton.gameObject.SetActive(true);
                    group.interactable = false;
                    group.alpha = 0;
                    ObjectSelectionManager.PreventSelection = true;
                }
                break;

        }
    }

    public void Open(bool open)
    {
        if (open)
        {
            openToggle.gameObject.SetActive(false);
            MoveButton.gameObject.SetActive(true);
            group.interactable = true;
            group.alpha = 1;
        }
        else
        {
            openToggle.gameObject.SetActive(true);
            MoveButton.gameObject.SetActive(false);
            group.interactable = false;
            group.alpha = 0;
        }
    }

    public void OpenActionsEditor()
    {
        ComponentSingleton<TimelineManager>.Instance.OpenTimeline(Waypoint);

        // A speed of zero or less is replaced by the Patroller's speed.
        if(Waypoint.MoveSpeed <= 0)
        {
            Waypoint.MoveSpeed = PatrolEditor.Patroller.MoveSpeed;
        }
    }

    public void SetMoveSpeed(int index)
    {
        if (index == 1)
        {
            Waypoint.MoveSpeed = MoveSpeed.Sprint;
        }
        else
        {
            Waypoint.MoveSpeed = MoveSpeed.Walk;
        }
    }

    public void InsertWaypointBefore()
    {
        PatrolEditor.InsertWaypointBefore(Waypoint);
        Open(false);
    }

    public void InsertWaypointAfter()
    {
        PatrolEditor.InsertWaypointAfter(Waypoint);
        Open(false);
    }

    public void MoveWaypoint()
    {
        // The sibling index is stored before the widget is moved, so a commit in Update can put it
        // back.
        currentIndex = RectTransform.GetSiblingIndex();

        Mode = WaypointEditMode.Moving;
        RectTransform.SetSiblingIndex(RectTransform.childCount);
        PatrolEditor.EditWaypoint(Waypoint);
    }

    private void SetWaypointPosition(Vector3 position)
    {
        InvalidOverlay.enabled = false;
        Mode = WaypointEditMode.Default;
        PatrolEditor.MoveWaypoint(Waypoint, position);
        Open(false);
    }

    public void DeleteWaypoint()
    {
        // Mode is reset first so that the widget stops following the mouse even if the Patroller
        // refuses the deletion.
        Mode = WaypointEditMode.Default;
        bool deleted = PatrolEditor.DeleteWaypoint(this);
        if (deleted)
        {
            Destroy(gameObject);
        }
    }

    public void Close()
    {
        Destroy(gameObject);
    }

    private void OnDestroy()
    {
        // Unsubscribing keeps OnPatrolChanged from calling a destroyed widget.
        PatrolEditor.OnPatrolChanged -= UpdateButtonsState;
    }
}
