/*
 * Formats a date either as a full fixed stamp or, in Past mode, with detail that shrinks as the
 * date ages relative to a supplied now. Within a day it shows the time, within a week the weekday,
 * and within about a month the month and day; beyond that it shows a numeric date. All text uses
 * invariant culture on the local time.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using ApplicationFramework.Converters.PrettyDate;

namespace ApplicationFramework.Converters.PrettyDate
{
    public class PrettyDateFormatter : IPrettyDateFormatter
    {
        public string Format(DateTimeOffset offset, string culture, Func<DateTimeOffset> nowGetter, PrettyDateMode mode = PrettyDateMode.Past)
        {
            switch (mode)
            {
                case PrettyDateMode.Past:
                    // Only Past mode invokes nowGetter. Neutral never calls it.
                    return FormatPast(nowGetter.Invoke(), offset);
                case PrettyDateMode.Neutral:
                // Any undefined mode value falls through to the neutral stamp.
                default:
                    return FormatNeutral(offset);
            }
        }

        private static string FormatNeutral(DateTimeOffset originalDate)
        {
            return FormatDate(originalDate, "ddd, MMM d, yyyy hh:mm tt");
        }

        [SuppressMessage("Microsoft.Globalization", "CA1308", Justification = "We want to display am/pm not AM/PM")]
        private static string FormatPast(DateTimeOffset now, DateTimeOffset offset)
        {
            var previousMonth = now.AddMonths(-1);

            // The threshold is the days already passed this month plus the length of the previous
            // month. Example: now March 15 in a non-leap year gives 14 + 28 = 42.
            var last30Days = (now.Day - 1) + (DateTime.DaysInMonth(previousMonth.Year, previousMonth.Month));
            var diff = now - offset;
            if (diff.TotalDays >= last30Days)
            {
                return FormatDate(offset, "d/MM/yy");
            }
            if (diff.TotalDays >= 7)
            {
                return FormatDate(offset, "MMM d");
            }
            // A difference of one day or less, including negative differences for future dates,
            // shows the time of day.
            if (diff.TotalDays > 1)
            {
                return FormatDate(offset, "ddd");
            }
            // hh is a 12-hour value from 01 to 12, so trimming only drops a leading zero. Example:
            // 09:05 PM gives "9:05" plus "pm", which is "9:05pm".
            var time = FormatDate(offset, "hh:mm").TrimStart('0');
            var format = FormatDate(offset, "tt").ToLowerInvariant();
            return time + format;
        }

        private static string FormatDate(DateTimeOffset originalDate, string formatSpecifier)
        {
            // LocalDateTime converts to the device's time zone, so the output ignores the offset's
            // own zone.
            return originalDate.LocalDateTime.ToString(formatSpecifier, CultureInfo.InvariantCulture);
        }
    }
}
