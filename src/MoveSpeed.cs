/// <summary>
/// Speeds start at 1, so the default 0 is no named speed.
/// </summary>
public enum MoveSpeed
{
    Walk = 1,
    Sprint = 2
}
