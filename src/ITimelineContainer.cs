/*
 * Contract for a named owner of an ordered list of timeline items, which can open its editor and
 * add, remove, reorder or index-check items.
 */
using System.Collections.Generic;
using UnityEngine;

public interface ITimelineContainer
{
    string Name { get; }

    Component Parent { get; }

    ITimelineContainer Settings { get; }

    IEnumerable<ITimelineItem> TimelineItems { get; }

    void OpenEditor();

    void AddToTimeline(ITimelineItem item);

    void RemoveFromTimeline(ITimelineItem item);

    void MoveInTimeline(int from, int to);

    bool IsIndexValid(int index);
}
