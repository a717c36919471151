/*
 * One decimal plus "s": 1.5 gives "1.5s", 2 gives "2.0s".
 */
using System.Globalization;

public static class Timer
{
    public static string FormatSeconds(float seconds)
    {
        return seconds.ToString("0.0", CultureInfo.InvariantCulture) + "s";
    }
}
