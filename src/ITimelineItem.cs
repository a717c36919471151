/*
 * Contract for a named, timed timeline item that signals its changes and opens an editor.
 */
using System;

public interface ITimelineItem
{
    string Name { get; }

    float Duration { get; set; }

    bool Resizable { get; }

    Action OnChange { get; set; }

    void OnCreate();

    void Initialize(ITimelineContainer container);

    void OpenEditor();
}
