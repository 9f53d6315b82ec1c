namespace velneNex.Umbrella.Views.Resources {
    /// <summary>
    /// The strings of the pretty date formatter, in the neutral language (English). Each format
    /// string takes the number as {0}; <see cref="CompleteDateFormat"/> takes the formatted
    /// elapsed time.
    /// </summary>
    public static class PrettyDateFormatterStrings {

        public static string Now => "now";

        public static string YearFormatString => "{0} year";

        public static string YearsFormatString => "{0} years";

        public static string WeekFormatString => "{0} week";

        public static string WeeksFormatString => "{0} weeks";

        public static string DayFormatString => "{0} day";

        public static string DaysFormatString => "{0} days";

        public static string HourFormatString => "{0} hour";

        public static string HoursFormatString => "{0} hours";

        public static string MinuteFormatString => "{0} minute";

        public static string MinutesFormatString => "{0} minutes";

        public static string SecondFormatString => "{0} second";

        public static string SecondsFormatString => "{0} seconds";

        public static string CompleteDateFormat => "{0} ago";
    }
}
