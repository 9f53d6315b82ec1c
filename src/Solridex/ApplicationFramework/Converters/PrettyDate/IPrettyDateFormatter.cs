using ApplicationFramework.Converters.PrettyDate;
using System;

namespace ApplicationFramework.Converters.PrettyDate
{
    /// <summary>
    /// Service responsible for formatting different dates
    /// </summary>
    public interface IPrettyDateFormatter
    {
        /// <summary>
        /// Converts DateTimeOffset into a string.
        /// </summary>
        /// <param name="offset">Date to be display</param>
        /// <param name="culture">Culture code which will be used by formatter</param>
        /// <param name="nowGetter">Function which return time in UTC timezone</param>
        /// <param name="mode">Determines how to format date</param>
        /// <returns>Pretty formatted date</returns>
        string Format(DateTimeOffset offset, string culture, Func<DateTimeOffset> nowGetter, PrettyDateMode mode = PrettyDateMode.Past);
    }
}
