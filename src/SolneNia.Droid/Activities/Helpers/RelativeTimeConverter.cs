/*
 * Turns a DateTime into an English phrase for how long ago it was, measured against the local
 * clock, with UTC values converted to local time first.
 */
using System;

namespace SolneNia.Droid.Activities.Helpers
{
    // Says how long ago a moment was: "just now", "5 minutes ago", "1 day ago", ...
    public static class RelativeTimeConverter
    {
        public static string Convert(this DateTime date)
        {
            // Local and Unspecified dates are both taken as local time; a date in the future gives
            // a negative span, which falls into "just now".
            var span = DateTime.Now - (date.Kind == DateTimeKind.Utc ? date.ToLocalTime() : date);
            if (span.TotalMinutes < 1)
                return "just now";
            if (span.TotalHours < 1)
                return Ago((int)span.TotalMinutes, "minute");
            if (span.TotalDays < 1)
                return Ago((int)span.TotalHours, "hour");
            if (span.TotalDays < 30)
                return Ago((int)span.TotalDays, "day");
            // Months and years count as 30 and 365 days and are truncated: 45 days gives "1 month
            // ago", 400 days gives "1 year ago".
            if (span.TotalDays < 365)
                return Ago((int)(span.TotalDays / 30), "month");
            return Ago((int)(span.TotalDays / 365), "year");
        }

        static string Ago(int count, string unit)
        {
            return count + " " + unit + (count == 1 ? "" : "s") + " ago";
        }
    }
}
