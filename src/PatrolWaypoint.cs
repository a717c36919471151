/*
 * A stop on a Patroller's route that is also a timeline container holding its own list of items.
 * It stores no index: its place in the patroller's list is looked up on each use. Name, neighbours
 * and Parent therefore follow inserts and deletes. A waypoint removed from the list has index -1,
 * so it has no neighbours and no parent.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PatrolWaypoint : ITimelineContainer
{
    private readonly List<ITimelineItem> timelineItems = new List<ITimelineItem>();
    private readonly Patroller patroller;

    public PatrolWaypoint(Patroller patroller, Vector3 position)
    {
        this.patroller = patroller;
        Position = position;
    }

    public Vector3 Position { get; set; }

    public MoveSpeed MoveSpeed { get; set; }

    public PatrolWaypoint PreviousWaypoint => Index > 0 ? patroller.Waypoints[Index - 1] : null;

    /// <summary>
    /// Null for the last waypoint and for one no longer in the list.
    /// </summary>
    public PatrolWaypoint NextWaypoint => Index >= 0 && Index < patroller.Waypoints.Count - 1 ? patroller.Waypoints[Index + 1] : null;

    public Component Parent => Index < 0 ? null : patroller;

    /// <summary>
    /// The second waypoint is "Waypoint 2"; a removed one becomes "Waypoint 0".
    /// </summary>
    public string Name => "Waypoint " + (Index + 1);

    public ITimelineContainer Settings => this;

    public IEnumerable<ITimelineItem> TimelineItems => timelineItems;

    private int Index => patroller.Waypoints.IndexOf(this);

    public void OpenEditor()
    {
        // Opens the first active editor bound to this waypoint; with none, nothing happens.
        Object.FindObjectsOfType<WaypointEditor>().FirstOrDefault(editor => editor.Waypoint == this)?.Open(true);
    }

    public void AddToTimeline(ITimelineItem item)
    {
        timelineItems.Add(item);
    }

    public void RemoveFromTimeline(ITimelineItem item)
    {
        timelineItems.Remove(item);
    }

    /// <summary>
    /// The target index counts after the removal: in [A, B, C], from 0 to 2 gives [B, C, A].
    /// </summary>
    public void MoveInTimeline(int from, int to)
    {
        ITimelineItem item = timelineItems[from];
        timelineItems.RemoveAt(from);
        timelineItems.Insert(to, item);
    }

    public bool IsIndexValid(int index)
    {
        return index >= 0 && index < timelineItems.Count;
    }
}
