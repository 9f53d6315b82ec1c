/*
 * Turns an elapsed TimeSpan into short relative text using the resource strings. Format picks one
 * unit, such as days, hours, minutes or seconds, by comparing the elapsed time with fixed
 * thresholds and a configurable day threshold. FormatString builds the unit text, chooses the
 * singular or plural form, joins the parts with spaces, and in Past mode wraps the result in the
 * complete date format. Very short spans become the Now string.
 */
using System;
using System.Collections.Generic;

namespace velneNex.Umbrella.Views.Converters.PrettyDate
{
    public class PrettyDateFormatter : IPrettyDateFormatter
    {
        private const string separator = " ";
        /// <summary>
        /// The number of hours from which the output switches to whole days. It defaults to 48, so
        /// 30 hours still shows as hours.
        /// </summary>
        public double NumberOfHoursBeforeDayFormatting { get; set; }

        public PrettyDateFormatter()
        {
            NumberOfHoursBeforeDayFormatting = 48;
        }

        public string Format(TimeSpan elapsed, string culture, PrettyDateMode mode = PrettyDateMode.Past)
        {
            // Spans under one second, including negative ones, are treated as zero and end up as
            // Now.
            if (elapsed.TotalSeconds < 1)
                elapsed = TimeSpan.Zero;
            // With the default of 48, an elapsed time of 50 hours gives days = 2, since (int)
            // truncates 2.08.
            if (elapsed.TotalHours >= NumberOfHoursBeforeDayFormatting)
                return FormatString(mode, culture, days: (int)elapsed.TotalDays);
            
            // 30 hours 40 minutes gives 30 hours. The remaining minutes are dropped, because only
            // one unit is passed on.
            if (elapsed.TotalHours >= 1)
                return FormatString(mode, culture, hours: (int)elapsed.TotalHours);

            // 90 seconds gives 1 minute.
            if (elapsed.TotalMinutes >= 1)
                return FormatString(mode, culture, minutes: (int)elapsed.TotalMinutes);
            
            // Below five seconds no unit is passed, so 3 seconds shows as Now.
            if (elapsed.TotalSeconds >= 5)
                return FormatString(mode, culture, seconds: (int)elapsed.TotalSeconds);

            return FormatString(mode, culture);
        }

        private static string FormatString(PrettyDateMode mode, string culture, int? years = null, int? weeks = null, int? days = null, int? hours = null, int? minutes = null, int? seconds = null)
        {
            // Now is returned unwrapped, whatever the mode.
            if (!years.HasValue && !weeks.HasValue && !days.HasValue && !hours.HasValue && !minutes.HasValue && !seconds.HasValue)
                return Resources.PrettyDateFormatterStrings.Now;

            var parts = new List<string>();
            // Only units that were given and are nonzero become parts. The parts follow a fixed
            // order from largest to smallest unit.
            if (years.HasValue && years != 0)
                parts.Add(GetPart(culture, years.Value, Resources.PrettyDateFormatterStrings.YearFormatString, Resources.PrettyDateFormatterStrings.YearsFormatString));
            if (weeks.HasValue && weeks != 0)
                parts.Add(GetPart(culture, weeks.Value, Resources.PrettyDateFormatterStrings.WeekFormatString, Resources.PrettyDateFormatterStrings.WeeksFormatString));
            if (days.HasValue && days != 0)
                parts.Add(GetPart(culture, days.Value, Resources.PrettyDateFormatterStrings.DayFormatString, Resources.PrettyDateFormatterStrings.DaysFormatString));
            if (hours.HasValue && hours != 0)
                parts.Add(GetPart(culture, hours.Value, Resources.PrettyDateFormatterStrings.HourFormatString, Resources.PrettyDateFormatterStrings.HoursFormatString));
            if (minutes.HasValue && minutes != 0)
                parts.Add(GetPart(culture, minutes.Value, Resources.PrettyDateFormatterStrings.MinuteFormatString, Resources.PrettyDateFormatterStrings.MinutesFormatString));
            if (seconds.HasValue && seconds != 0)
                parts.Add(GetPart(culture, seconds.Value, Resources.PrettyDateFormatterStrings.SecondFormatString, Resources.PrettyDateFormatterStrings.SecondsFormatString));

            var part = String.Join(separator, parts.ToArray());

            // Past wraps the joined parts in CompleteDateFormat, Neutral returns them as they are,
            // and any other mode throws.
            switch (mode)
            {
                case PrettyDateMode.Past:
                    return String.Format(Resources.PrettyDateFormatterStrings.CompleteDateFormat, part);
                case PrettyDateMode.Neutral:
                    return part;
                default:
                    throw new ArgumentException("Invalid mode", "mode");
            }
        }

        private static string GetPart(string culture, int value, string singular, string plural)
        {
            // Only values above 1 use the plural form, so 1 takes the singular. The value fills
            // placeholder {0} in the chosen resource string.
            return String.Format(value > 1 ? plural : singular, value);
        }
    }
}
