/*
 * Date helpers: whole seconds since the Unix epoch, week of the month, and the date without its
 * time.
 */
using System;

public static class DateTimeExt
{
    public const int SECONDS_IN_28_DAYS = 60 * 60 * 24 * 28;

    private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    public static int GetEpochSeconds(this DateTime date)
    {
        return unchecked((int)(long)(date - Epoch).TotalSeconds);
    }

    public static int GetWeekOfMonth(this DateTime date)
    {
        // Days 1 to 7 give week 1, day 8 gives 2, and day 29 gives 5.
        return (date.Day - 1) / 7 + 1;
    }

    public static DateTime TruncateDate(this DateTime date)
    {
        return date.Date;
    }
}
