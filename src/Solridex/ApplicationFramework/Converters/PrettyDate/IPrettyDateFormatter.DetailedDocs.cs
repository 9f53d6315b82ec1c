using System;

namespace ApplicationFramework.Converters.PrettyDate
{
    /// <summary>
    /// Convert dates to a pretty strings in past, nearby or neutral situations.
    /// </summary>
    public interface IPrettyDateFormatter
    {
        /// <summary>
        /// Convert a date in a concise, easy to read, form.
        /// </summary>
        /// <param name="offset">A date and time for which to provide a
        /// human-readable string.</param>
        /// <param name="culture">A culture that supplies culture-specific
        /// formatting information.</param>
        /// <param name="nowGetter">A function returning the current
        /// <see cref="DateTimeOffset"/>.</param>
        /// <param name="mode">When the inputted date and time are in the future,
        /// <see cref="PrettyDateMode.Past"/> will simply return <c>"Now"</c>.
        /// The <see cref="PrettyDateMode.Neutral"/> will instead return a
        /// formatted string with looser expressions (ex: "5 days ago",
        /// "1 minute from now").</param>
        /// <returns>A date and time representation as a pretty string.</returns>
        string Format(DateTimeOffset offset, string culture, Func<DateTimeOffset> nowGetter, PrettyDateMode mode = PrettyDateMode.Past);
    }
}
