/*
 * Converts between DateTime and Unix time, counted in seconds from the UTC Unix epoch.
 */
using System;

public static class TimeUtils {
    private static readonly DateTime _unixEpochStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
    
    private static DateTime StartUnixTime() {
        return _unixEpochStart;

    }

    /// <summary>
    /// UNIX time stamp for current time
    /// </summary>
    /// <returns>UNIX string</returns>
    public static string GetTimeStamp() {
        return GetTimeStampAsLong().ToString();
    }
    
    /// <summary>
    /// Returns current time in seconds
    /// </summary>
    public static long GetTimeStampAsLong() {
        // The cast truncates toward zero, dropping fractional seconds.
        return (long)GetTimeStampAsDouble();
    }
    
    public static double GetTimeStampAsDouble() {
        return (DateTime.UtcNow - StartUnixTime()).TotalSeconds;
    }

    public static DateTime FromUnixTimestamp(long timestamp) {
        // The result has DateTimeKind.Utc.
        return StartUnixTime().AddSeconds(timestamp);
    }

    public static double GetTimeDifference(DateTime startTime) {
        return (DateTime.UtcNow - startTime).TotalSeconds;
    }
        
    public static long ToTimeStampAsLong(DateTime dateTime) {
        // DateTime subtraction ignores Kind, so dateTime must already be UTC. GetTimeDifference's
        // startTime must be UTC for the same reason.
        return (long)(dateTime - StartUnixTime()).TotalSeconds;
    }
}
