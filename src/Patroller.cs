/*
 * Component holding a patrol's ordered waypoints and the one currently being edited. Every
 * insertion goes through InsertWaypoint, so each new waypoint is bound to this patroller.
 * InsertWaypointAfter and InsertWaypointBefore return null, with index -1, when the anchor is not
 * in the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class Patroller : BaseComponent
{
    public MoveSpeed MoveSpeed = MoveSpeed.Walk;

    public Mover Mover => GetComponent<Mover>();

    public List<PatrolWaypoint> Waypoints { get; } = new List<PatrolWaypoint>();

    public PatrolWaypoint EditedWaypoint { get; private set; }

    public void AddWaypoint(Vector3 position)
    {
        InsertWaypoint(Waypoints.Count, position);
    }

    public PatrolWaypoint InsertWaypointAfter(PatrolWaypoint waypoint, Vector3 position, out int index)
    {
        index = Waypoints.IndexOf(waypoint);
        // With the anchor at 1, the new waypoint goes to 2 and index reports 2; Before would place
        // it at 1, shifting the anchor to 2.
        return index < 0 ? null : InsertWaypoint(++index, position);
    }

    public PatrolWaypoint InsertWaypointBefore(PatrolWaypoint waypoint, Vector3 position, out int index)
    {
        index = Waypoints.IndexOf(waypoint);
        return index < 0 ? null : InsertWaypoint(index, position);
    }

    public void EditWaypoint(PatrolWaypoint waypoint)
    {
        EditedWaypoint = waypoint;
    }

    public void MoveWaypoint(PatrolWaypoint waypoint, Vector3 position)
    {
        waypoint.Position = position;
        // Moving any waypoint ends the current edit, even if another waypoint was being edited.
        EditedWaypoint = null;
    }

    public bool DeleteWaypoint(PatrolWaypoint waypoint)
    {
        // False when the waypoint is not in the list; EditedWaypoint is left as it was.
        return Waypoints.Remove(waypoint);
    }

    private PatrolWaypoint InsertWaypoint(int index, Vector3 position)
    {
        PatrolWaypoint waypoint = new PatrolWaypoint(this, position);
        Waypoints.Insert(index, waypoint);
        return waypoint;
    }
}
