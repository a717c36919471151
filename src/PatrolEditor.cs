/*
 * Edits a Patroller's waypoint path on a UI canvas. Open builds one WaypointEditor per waypoint,
 * in path order, and Close destroys them together with the connecting lines. The widgets call back
 * into MoveWaypoint, InsertWaypointBefore/After, DeleteWaypoint and EditWaypoint, which pass the
 * change to the Patroller and keep waypointEditors in path order. Each change ends in EditPatrol,
 * which locks or unlocks the shared canvas group and raises OnPatrolChanged so every widget
 * refreshes its buttons. LateUpdate redraws the lines between neighbouring widgets every frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

public class PatrolEditor : BaseComponent
{
    private readonly List<WaypointEditor> waypointEditors = new List<WaypointEditor>();
    /// <summary>
    /// Line i joins editor i to editor i+1, and CleanLines moves this list's size toward
    /// waypointEditors.Count - 1.
    /// </summary>
    private readonly List<VectorLine> lines = new List<VectorLine>();

    private WaypointEditor waypointEditorPrefab;
    private Patroller patroller;
    private RectTransform canvasTransform;

    /// <summary>
    /// Each WaypointEditor subscribes its UpdateButtonsState here when it is created and
    /// unsubscribes when it is destroyed.
    /// </summary>
    public Action OnPatrolChanged;

    public Patroller Patroller => patroller;

    protected override void OnCreate()
    {
        canvasTransform = ComponentSingleton<PatrolEditorSettings>.Instance.Canvas.transform as RectTransform;
        waypointEditorPrefab = ComponentSingleton<PatrolEditorSettings>.Instance.WaypointEditorPrefab;
    }

    /// <summary>
    /// Opens the patrol on the creator, with waypoints and the base starting position.
    /// </summary>
    public void Open(Patroller patroller)
    {
        ComponentSingleton<PatrolEditorSettings>.Instance.Canvas.enabled = true;
        enabled = true;

        this.patroller = patroller;

        // A patrol always starts from at least one waypoint. An empty patrol gets one at this
        // editor's position; otherwise the first waypoint is pinned to the mover's current
        // position.
        if (patroller.Waypoints.Count == 0)
        {
            patroller.AddWaypoint(transform.position);
        }
        else
        {
            patroller.Waypoints[0].Position = patroller.Mover.Position;
        }

        foreach (PatrolWaypoint waypoint in patroller.Waypoints)
        {
            CreateWaypointEditor(waypoint, -1, WaypointEditMode.Default);
        }

        EditPatrol(false);

        VectorLine.SetCamera3D(ComponentSingleton<PatrolEditorSettings>.Instance.Camera);
        VectorLine.canvas.sortingLayerName = ComponentSingleton<PatrolEditorSettings>.Instance.SortingLayer;
    }

    /// <summary>
    /// Closes the patrol editor, cleaning the manipulated data.
    /// </summary>
    public void Close()
    {
        // Skipped while ApplicationClosing is set, since Close also runs from OnDestroy.
        if (ApplicationClosing)
        {
            return;
        }

        ComponentSingleton<PatrolEditorSettings>.Instance.Canvas.enabled = false;
        enabled = false;

        patroller = null;
        foreach (WaypointEditor waypointEditor in waypointEditors)
        {
            waypointEditor.Close();
        }
        waypointEditors.Clear();

        VectorLine.Destroy(lines);
        lines.Clear();
    }

    /// <summary>
    /// Begin the edit of a waypoint, disabling the editability until finished.
    /// </summary>
    public void EditWaypoint(PatrolWaypoint waypoint)
    {
        patroller.EditWaypoint(waypoint);
        // Locks the canvas group so no other waypoint can be clicked while this one is being
        // moved.
        EditPatrol(true);
    }

    private void EditPatrol(bool state)
    {
        ComponentSingleton<PatrolEditorSettings>.Instance.CanvasGroup.interactable = !state;
        ComponentSingleton<PatrolEditorSettings>.Instance.CanvasGroup.blocksRaycasts = !state;

        OnPatrolChanged?.Invoke();
    }

    public void LateUpdate()
    {
        DrawLines();
    }

    private void DrawLines()
    {
        CleanLines();
        for (int i = 0; i < waypointEditors.Count; i++)
        {
            WaypointEditor waypointEditor = waypointEditors[i];
            if (i < waypointEditors.Count - 1)
            {
                VectorLine line = lines[i];
                line.points3[0] = waypointEditor.RightAnchor.position;
                line.points3[1] = waypointEditors[i + 1].LeftAnchor.position;
                line.Draw3D();
            }
        }
    }

    private void CleanLines()
    {
        // Growth adds every missing line at once, but the lower bound of -1 removes at most one
        // surplus line per frame. Example: 4 editors and 1 line give 4-1-1 = 2, so two lines are
        // added. 1 editor and 3 lines give -3, which is clamped to -1, so one line goes this frame
        // and the other next frame.
        int delta = Mathf.Clamp(waypointEditors.Count - 1 - lines.Count, -1, waypointEditors.Count - 1);
        if (delta > 0)
        {
            for (int i = 0; i < delta; i++)
            {
                var line = new VectorLine("Line", new List<Vector3>(2),
                    ComponentSingleton<PatrolEditorSettings>.Instance.LineMaterial.mainTexture, 2f)
                {
                    material = ComponentSingleton<PatrolEditorSettings>.Instance.LineMaterial
                };
                lines.Add(line);
            }
        }
        else if (delta < 0 && lines.Count >= 1)
        {
            for (int i = 0; i < Math.Abs(delta); i++)
            {
                VectorLine line = lines[lines.Count - 1];
                lines.Remove(line);
                VectorLine.Destroy(ref line);
            }
        }
    }

    public void MoveWaypoint(PatrolWaypoint waypoint, Vector3 position)
    {
        Patroller.MoveWaypoint(waypoint, position);
        EditPatrol(false);
    }

    public bool DeleteWaypoint(WaypointEditor waypointEditor)
    {
        // The widget is dropped from the list only when the Patroller accepts the deletion; the
        // calling WaypointEditor destroys its own object when this returns true.
        bool deleted = Patroller.DeleteWaypoint(waypointEditor.Waypoint);
        if (deleted)
        {
            waypointEditors.Remove(waypointEditor);
            EditPatrol(false);
            return true;
        }

        return false;
    }

    public void InsertWaypointAfter(PatrolWaypoint waypoint)
    {
        PatrolWaypoint newWaypoint = Patroller.InsertWaypointAfter(waypoint, waypoint.Position, out int index);
        // A new last waypoint gets Placing mode, which appends another waypoint after each click;
        // one that has a successor gets Inserting. The index from the Patroller keeps the editor
        // list in path order.
        CreateWaypointEditor(newWaypoint, index, newWaypoint.NextWaypoint == null ? WaypointEditMode.Placing : WaypointEditMode.Inserting);
    }

    public void InsertWaypointBefore(PatrolWaypoint waypoint)
    {
        PatrolWaypoint newWaypoint = Patroller.InsertWaypointBefore(waypoint, waypoint.Position, out int index);
        CreateWaypointEditor(newWaypoint, index, WaypointEditMode.Inserting);
    }

    private void CreateWaypointEditor(PatrolWaypoint wp, int index, WaypointEditMode mode)
    {
        if (wp == null)
        {
            return;
        }

        WaypointEditor waypointEditor = Instantiate(waypointEditorPrefab, wp.Position, Quaternion.identity);
        waypointEditor.PatrolEditor = this;
        waypointEditor.Waypoint = wp;
        waypointEditor.RectTransform.SetParent(canvasTransform, true);
        waypointEditor.Mode = mode;

        if (index < 0 || index > waypointEditors.Count)
        {
            waypointEditors.Add(waypointEditor);
        }
        else
        {
            waypointEditors.Insert(index, waypointEditor);
        }

        // Every creation also calls EditPatrol, so all existing widgets refresh. A mode other than
        // Default keeps the canvas group locked until the new waypoint is placed or removed.
        OnPatrolChanged += waypointEditor.UpdateButtonsState;
        EditPatrol(mode != WaypointEditMode.Default);
    }

    public void OnDestroy()
    {
        Close();
    }
}
