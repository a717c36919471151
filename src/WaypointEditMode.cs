/// <summary>
/// Four editing modes; Default, the zero value, is what an unset field holds.
/// </summary>
public enum WaypointEditMode
{
    Default,
    Placing,
    Inserting,
    Moving
}
