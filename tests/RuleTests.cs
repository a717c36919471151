/*
 * Unit tests that check patrol rules directly on a fresh Scene's Patroller, with no Host: waypoint
 * validity, neighbour links, timeline order and the item menu. The assembly attribute turns off
 * xUnit's parallel runs, because Engine keeps every component in one static list that tests
 * running at once would share.
 */
using UnityEngine;
using Xunit;
using ZNT.LevelEditor;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RuleTests
{
    private readonly Patroller patroller = new Scene().Patroller;

    [Fact]
    public void ValidatorWantsThePreviousFloorAndAFreeSpot()
    {
        patroller.AddWaypoint(Vector3.zero);
        PatrolWaypoint first = patroller.Waypoints[0];
        PatrolWaypoint last = patroller.InsertWaypointAfter(first, new Vector3(1, 0), out _);

        // A first waypoint with no previous one is valid; the second is valid at (1, 0), but not
        // when raised to (1, 1).
        Assert.True(PatrolWaypointValidator.Validate(patroller, null, first));
        Assert.True(PatrolWaypointValidator.Validate(patroller, first, last));
        last.Position = new Vector3(1, 1);
        Assert.False(PatrolWaypointValidator.Validate(patroller, first, last));
        last.Position = Vector3.zero;
        // Moved onto the first waypoint's spot, (0, 0), the last is rejected even with no previous
        // waypoint.
        Assert.False(PatrolWaypointValidator.Validate(patroller, null, last));
    }

    [Fact]
    public void WaypointsKeepTheirNeighboursThroughInsertMoveAndDelete()
    {
        patroller.AddWaypoint(Vector3.zero);
        PatrolWaypoint first = patroller.Waypoints[0];
        PatrolWaypoint last = patroller.InsertWaypointAfter(first, Vector3.zero, out int lastIndex);
        PatrolWaypoint middle = patroller.InsertWaypointBefore(last, Vector3.zero, out int middleIndex);

        // Both inserts return 1: after first lands at 1, and before last also lands at 1, pushing
        // last to 2.
        Assert.Equal((1, 1), (lastIndex, middleIndex));
        Assert.Equal(new[] { first, middle, last }, patroller.Waypoints);
        Assert.Equal((first, last, null, null), (middle.PreviousWaypoint, middle.NextWaypoint, first.PreviousWaypoint, last.NextWaypoint));
        patroller.EditWaypoint(middle);
        patroller.MoveWaypoint(middle, new Vector3(3, 0));
        // Moving the edited waypoint also clears EditedWaypoint.
        Assert.Equal((3f, null), (middle.Position.x, patroller.EditedWaypoint));
        Assert.True(patroller.DeleteWaypoint(middle));
        // Deleting relinks first and last and clears the removed waypoint's parent and next link.
        Assert.Equal((first, null, null), (last.PreviousWaypoint, middle.Parent, middle.NextWaypoint));
        Assert.False(patroller.DeleteWaypoint(middle));
        // A second delete returns false, and inserting before a removed waypoint gives null with
        // index -1.
        Assert.Equal((null, -1), (patroller.InsertWaypointBefore(middle, Vector3.zero, out int index), index));
    }

    [Fact]
    public void TimelineItemsMoveWithinTheirOrder()
    {
        patroller.AddWaypoint(Vector3.zero);
        PatrolWaypoint waypoint = patroller.Waypoints[0];
        PatrolWait[] waits = { new PatrolWait(), new PatrolWait(), new PatrolWait() };
        foreach (PatrolWait wait in waits)
        {
            waypoint.AddToTimeline(wait);
        }
        // Item 0 is taken out and put back at index 2, so [a, b, c] becomes [b, c, a].
        waypoint.MoveInTimeline(0, 2);

        Assert.Equal(new[] { waits[1], waits[2], waits[0] }, waypoint.TimelineItems);
        // Valid indexes run from 0 to Count - 1; with three items, 2 is valid and 3 and -1 are
        // not.
        Assert.Equal((true, false, false), (waypoint.IsIndexValid(2), waypoint.IsIndexValid(3), waypoint.IsIndexValid(-1)));
    }

    [Fact]
    public void TheMenuListsTheItemsItCanCreate()
    {
        TimelineManager manager = ComponentSingleton<TimelineManager>.Instance;

        // The menu lists only PatrolWait, whose OnCreate sets Duration to 1.
        Assert.Equal(new[] { typeof(PatrolWait) }, manager.ItemMenus);
        Assert.Equal(1, manager.CreateItem(typeof(PatrolWait)).Duration);
        // A type that is not a timeline item gives null.
        Assert.Null(manager.CreateItem(typeof(Patroller)));
    }
}
