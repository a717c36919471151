/// <summary>
/// A process-wide static flag that starts as true.
/// </summary>
public static class GameConf
{
    public static bool GuiEnabled = true;
}
