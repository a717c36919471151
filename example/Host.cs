/*
 * Drives the scene from text commands, one per line, and reports its state as text. The
 * constructor builds a Scene, opens the patrol editor on its patroller and runs a frame. Run then
 * either returns a state dump for "print", or acts and runs one more frame. An action moves the
 * mouse, presses a key, reopens the editor, drags a resize panel or calls any public method by
 * reflection. Objects are picked by their index in the FindObjectsOfType result, so an index
 * counts only active instances.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Vectrosity;
using Object = UnityEngine.Object;

public class Host
{
    public Scene Scene { get; } = new Scene();

    public Host()
    {
        Scene.PatrolEditor.Open(Scene.Patroller);
        Engine.Frame();
    }

    public string Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with '#' are comments: they return nothing and run no
        // frame.
        if (words.Length == 0 || words[0].StartsWith('#'))
        {
            return "";
        }

        switch (words[0])
        {
            case "print":
                // Returns without running a frame, so printing never changes the scene.
                return State();
            case "mouse":
                // Example: "mouse 120 40" puts the pointer at (120, 40); numbers use a dot as
                // decimal separator whatever the machine's culture.
                Input.mousePosition = new Vector3(Parse(words[1]), Parse(words[2]));
                break;
            case "press":
                // The name must be spelled as a KeyCode member, e.g. "press Mouse0"; Enum.Parse is
                // case-sensitive and throws on an unknown name.
                Input.Press(Enum.Parse<KeyCode>(words[1]));
                break;
            case "open":
                Scene.PatrolEditor.Open(Scene.Patroller);
                break;
            case "drag":
                // Example: "drag 0 10 0 50 0" drags the first active ResizePanel from (10, 0) to
                // (50, 0).
                Drag(Object.FindObjectsOfType<ResizePanel>()[int.Parse(words[1])], words.Skip(2).Select(Parse).ToArray());
                break;
            default:
                Call(words);
                break;
        }
        Engine.Frame();
        return "";
    }

    /// <summary>
    /// Writes one line per waypoint, such as "waypoint 2 editor - 3.00 0.00 -" for a waypoint with
    /// no active editor and no speed set. It then writes one line each for the drawn lines, the
    /// timelines, the open context menu and any open item editors.
    /// </summary>
    public string State()
    {
        StringBuilder state = new StringBuilder();
        WaypointEditor[] editors = Object.FindObjectsOfType<WaypointEditor>();
        List<PatrolWaypoint> waypoints = Scene.Patroller.Waypoints;
        for (int i = 0; i < waypoints.Count; i++)
        {
            PatrolWaypoint waypoint = waypoints[i];
            int index = Array.FindIndex(editors, editor => editor.Waypoint == waypoint);
            state.Append($"waypoint {i + 1} editor {(index < 0 ? "-" : index.ToString())} {Format(waypoint.Position.x)} {Format(waypoint.Position.y)} ");
            // A new waypoint's MoveSpeed is 0, which names no member (Walk is 1, Sprint 2), and
            // prints as "-".
            state.Append(waypoint.MoveSpeed > 0 ? waypoint.MoveSpeed.ToString() : "-");
            if (index >= 0)
            {
                WaypointEditor editor = editors[index];
                // Dropdown entries are 0-based and MoveSpeed starts at 1: entry 0 prints Walk,
                // entry 1 Sprint.
                state.Append($" {(MoveSpeed)(editor.speedMenu.value + 1)} {editor.Mode}");
                state.Append(Get<CanvasGroup>(editor, "group").alpha > 0 ? " open" : "");
                state.Append(editor.InvalidOverlay.enabled ? " invalid" : "");
            }
            state.AppendLine();
        }
        foreach (VectorLine line in VectorLine.Drawn)
        {
            state.AppendLine($"line {Format(line.points3[0].x)} {Format(line.points3[0].y)} {Format(line.points3[1].x)} {Format(line.points3[1].y)}");
        }
        TimelineUi[] timelines = Object.FindObjectsOfType<TimelineUi>();
        for (int i = 0; i < timelines.Length; i++)
        {
            IEnumerable<string> items = timelines[i].ItemsContainer.TimelineItems.Select(item => item.Name + " " + Timer.FormatSeconds(item.Duration));
            state.AppendLine($"timeline {i} {Get<Text>(timelines[i], "title").text}: {string.Join(", ", items)}");
        }
        if (Object.FindObjectsOfType<TimelineContextMenu>().Length > 0)
        {
            state.AppendLine("menu: " + string.Join(", ", Object.FindObjectsOfType<TimelineContextItem>().Select(item => Get<Text>(item, "text").text)));
        }
        foreach (TimelineItemEditor itemEditor in Object.FindObjectsOfType<TimelineItemEditor>())
        {
            state.AppendLine($"editing {itemEditor.Item.Name} {Timer.FormatSeconds(itemEditor.Item.Duration)}");
        }
        return state.ToString();
    }

    private static void Call(string[] words)
    {
        // Handles "Type index Method args...". For example, "WaypointEditor 0 Open True" looks up
        // the type by full name in the assembly that defines PatrolEditor and takes the first
        // active WaypointEditor. It then picks the first public method named Open with one
        // parameter and converts "True" to that parameter's type with the invariant culture.
        Type type = typeof(PatrolEditor).Assembly.GetType(words[0]);
        MethodInfo method = type.GetMethods().First(info => info.Name == words[2] && info.GetParameters().Length == words.Length - 3);
        object[] arguments = method.GetParameters()
            .Select((parameter, i) => Convert.ChangeType(words[i + 3], parameter.ParameterType, CultureInfo.InvariantCulture))
            .ToArray();
        // DoNotWrapExceptions lets an exception from the called method surface as itself rather
        // than as a TargetInvocationException.
        method.Invoke(Object.FindObjectsOfType(type)[int.Parse(words[1])], BindingFlags.DoNotWrapExceptions, null, arguments, null);
    }

    /// <summary>
    /// Sends the callbacks in the order of a real press, drag and release: enter and down at the
    /// start point, then one drag, up and exit at the end point, with no positions in between.
    /// </summary>
    private static void Drag(ResizePanel panel, float[] points)
    {
        PointerEventData data = new PointerEventData { position = new Vector2(points[0], points[1]) };
        panel.OnPointerEnter(data);
        panel.OnPointerDown(data);
        data.position = new Vector2(points[2], points[3]);
        panel.OnDrag(data);
        panel.OnPointerUp(data);
        panel.OnPointerExit(data);
    }

    /// <summary>
    /// Finds only a non-public instance field by exact name; a public or misspelled one makes
    /// GetField return null, which ends in a NullReferenceException.
    /// </summary>
    private static T Get<T>(object target, string field)
    {
        return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }

    private static float Parse(string number)
    {
        return float.Parse(number, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Two decimals in the invariant culture: 2 gives "2.00", -0.5 gives "-0.50".
    /// </summary>
    private static string Format(float number)
    {
        return number.ToString("0.00", CultureInfo.InvariantCulture);
    }
}
