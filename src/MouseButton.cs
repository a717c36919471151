/// <summary>
/// Values 0, 1 and 2 are the button numbers passed to Input.
/// </summary>
public enum MouseButton
{
    Left,
    Right,
    Middle
}
