using System;

public class TimeHelper
{
    /// <summary>
    /// The current time in milliseconds since the Unix epoch.
    /// </summary>
    public static long getCurTimeInMillySecond()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }
}
