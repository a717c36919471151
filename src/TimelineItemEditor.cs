/*
 * Panel for editing one timeline item. Open binds the item, fills the title and the current
 * duration and shows the panel; SetDuration applies typed text; Close hides it.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class TimelineItemEditor : BaseComponent
{
    [SerializeField]
    private Text title;

    [SerializeField]
    private InputField duration;

    public ITimelineItem Item { get; private set; }

    public void Open(ITimelineItem item)
    {
        Item = item;
        title.text = item.Name;
        duration.text = item.Duration.ToString(CultureInfo.InvariantCulture);
        gameObject.SetActive(true);
    }

    public void SetDuration(string seconds)
    {
        // Only finite, non-negative invariant-culture numbers are applied: "2.5" sets 2.5, while
        // "-1", "abc" or "Infinity" leave the duration as it was.
        if (float.TryParse(seconds, NumberStyles.Float, CultureInfo.InvariantCulture, out float value) && float.IsFinite(value) && value >= 0)
        {
            Item.Duration = value;
        }
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
