/*
 * End-to-end tests that drive the patrol editor through a Host with scripted lines and compare the
 * text it reports. Play splits each argument on '|', runs the pieces in order and returns
 * host.State(), so a test can chain several Play calls, each going on from the scene the last one
 * left. xUnit builds a new JobTests, and with it a new Host, for each test.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JobTests
{
    /// <summary>
    /// Clicks at (4.3, 0.7), yet the states expect the second waypoint at 4.25, 0.00, so the click
    /// point is adjusted before the waypoint is placed.
    /// </summary>
    private const string Placed = "WaypointEditor 0 InsertWaypointAfter|mouse 4.3 0.7|press Mouse0|mouse 6 0|press Escape";
    private const string First = "waypoint 1 editor 0 2.00 0.00 ";
    private const string Line = "line 2.50 0.00 3.75 0.00\n";

    private readonly Host host = new Host();

    [Fact]
    public void OpensPlacesAndDropsWaypoints()
    {
        Assert.Equal(First + "- Walk Default\nwaypoint 2 editor 1 4.25 0.00 - Walk Default\n" + Line, Play(Placed));
    }

    [Fact]
    public void InsertsBetweenTwoAndKeepsItsToggle()
    {
        // The new waypoint takes place 2 at x = 3, while the old second moves to place 3 and keeps
        // editor 1, so editors are not renumbered.
        Assert.Contains("2 editor 2 3.00 0.00 - Walk Default\nwaypoint 3 editor 1 4.25",
            Play(Placed, "WaypointEditor 1 InsertWaypointBefore|mouse 3 0|press Mouse0"));
        Assert.Equal(3, Object.FindObjectsOfType<Toggle>().Length);
    }

    [Fact]
    public void AnInvalidSpotPlacesNothing()
    {
        // At (6, 1) the click places nothing; the third waypoint stays in Placing mode and is
        // reported invalid.
        Assert.Contains("3 editor 2 6.00 1.00 - Walk Placing invalid\n",
            Play(Placed, "WaypointEditor 1 InsertWaypointAfter|mouse 6 1|press Mouse0|mouse 6 1"));
    }

    [Fact]
    public void MovesAndDeletesWaypoints()
    {
        // The line's end follows the moved waypoint, 0.5 short of 5.50, as in Line.
        Assert.Contains("2 editor 1 5.50 0.00 - Walk Default\nline 2.50 0.00 5.00",
            Play(Placed, "WaypointEditor 1 MoveWaypoint|mouse 5.5 0|press Mouse0"));
        Assert.Equal(First + "- Walk Default\n", Play("WaypointEditor 1 DeleteWaypoint"));
    }

    [Fact]
    public void SpeedsShowWhenThePatrolOpensAgain()
    {
        // While the patrol editor is closed, both editors show "-" and only the second shows
        // Sprint.
        Assert.Equal("waypoint 1 editor - 2.00 0.00 -\nwaypoint 2 editor - 4.25 0.00 Sprint\n",
            Play(Placed, "WaypointEditor 1 SetMoveSpeed 1|PatrolEditor 0 Close"));
        Assert.Contains("2 editor 1 4.25 0.00 Sprint Sprint Default\n" + Line, Play("open"));
    }

    [Fact]
    public void PanelsOpenAndButtonsFollowNeighbours()
    {
        Assert.Contains("2 editor 1 4.25 0.00 - Walk Default open", Play(Placed, "WaypointEditor 1 Open True"));
        WaypointEditor[] editors = Object.FindObjectsOfType<WaypointEditor>();
        // The first waypoint has no Previous or Remove button and cannot be moved; the second has
        // both Previous and Move.
        Assert.Equal((false, false, false, true, true), (editors[0].PreviousButton.gameObject.activeSelf,
            editors[0].RemoveButton.gameObject.activeSelf, editors[0].MoveButton.interactable,
            editors[1].PreviousButton.gameObject.activeSelf, editors[1].MoveButton.interactable));
        Assert.DoesNotContain("open", Play("WaypointEditor 1 Open False"));
    }

    [Fact]
    public void EditsAWaypointsActions()
    {
        Assert.EndsWith(Line + "timeline 0 Waypoint 1: \nmenu: Wait\n", Play(Placed, "WaypointEditor 0 OpenActionsEditor|TimelineUi 0 OpenItemMenu"));
        Assert.StartsWith(First + "Walk Walk Default\n", host.State());
        Assert.False(GameConf.GuiEnabled);
        // Each Wait starts at 1s; the two drags leave them at 3.5s and 9.5s.
        Assert.EndsWith(": Wait 3.5s, Wait 9.5s\n", Play("TimelineContextItem 0 CreateItem|TimelineUi 0 OpenItemMenu"
            + "|TimelineContextItem 0 CreateItem|drag 0 100 0 200 0|drag 1 100 0 900 0"));
        // Rebuilding from the same waypoint gives two item views, not four.
        Object.FindObjectsOfType<TimelineUi>()[0].SetItems(host.Scene.Patroller.Waypoints[0]);
        Assert.Equal(2, Object.FindObjectsOfType<TimelineItemUi>().Length);
        // After the swap, view 0 still edits the 3.5s item, now second; the text "x" leaves its
        // 2.5s as it was.
        Assert.EndsWith(": Wait 9.5s, Wait 2.5s\nediting Wait 2.5s\n", Play("TimelineItemUi 0 OnDragStart 0|TimelineItemUi 0 OnDragEnd 1"
            + "|TimelineItemUi 0 Edit|TimelineItemEditor 0 SetDuration 2.5|TimelineItemEditor 0 SetDuration x"));
        Assert.EndsWith(": Wait 9.5s\n", Play("TimelineItemEditor 0 Close|TimelineItemUi 0 Remove|TimelineUi 0 OpenSettings"));
        // Closing the timeline brings back the waypoint's state and the open panel, and turns the
        // GUI back on.
        Assert.StartsWith(First + "Walk Walk Default open\n", Play("TimelineUi 0 Close"));
        Assert.True(GameConf.GuiEnabled);
    }

    [Fact]
    public void DeletesAndDropsTimelines()
    {
        Play(Placed, "WaypointEditor 0 OpenActionsEditor|TimelineUi 0 OpenItemMenu|TimelineContextItem 0 CreateItem|TimelineUi 0 Delete");
        Assert.Empty(host.Scene.Patroller.Waypoints[0].TimelineItems);
        // Deleting the second waypoint while its actions are open, then opening the first, shows
        // that first timeline still empty.
        Assert.EndsWith("Default\ntimeline 0 Waypoint 1: \n",
            Play("WaypointEditor 1 OpenActionsEditor|WaypointEditor 1 DeleteWaypoint|WaypointEditor 0 OpenActionsEditor"));
    }

    private string Play(params string[] lines)
    {
        foreach (string line in lines.SelectMany(line => line.Split('|')))
        {
            host.Run(line);
        }

        return host.State();
    }
}
