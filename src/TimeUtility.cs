/*
 * Converts between DateTime values and whole seconds counted from the Unix epoch.
 */
using System;

//時間を扱う
public static class TimeUtility
{
    static private DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, 0);

    /// <summary>UnixEpochとの経過した時間を秒の整数にする</summary>
    /// <param name="dateTime">日付</param>
    public static long getUnixTime(DateTime dateTime)
    {
        // The cast drops fractional seconds, and subtraction ignores DateTime.Kind, so a local
        // time gives a count offset by its local zone.
        return (long)(dateTime - UnixEpoch).TotalSeconds;
    }

    /// <summary>UnixEpochとの経過した時間を秒の整数からDateTimeに変換する</summary>
    /// <param name="unixTime">経過時間から得た秒数</param>
    public static DateTime getDateTime(long unixTime)
    {
        return UnixEpoch.AddSeconds(unixTime);
    }
}
