namespace ApplicationFramework.Converters.PrettyDate
{
    /// <summary>
    /// Available date conversion modes when using PrettyDate extensions like
    /// <see cref="PrettyDateExtensions.ToPrettyDate(System.DateTimeOffset, string, PrettyDateMode)"/>
    /// or <see cref="PrettyDateExtensions.ToPrettyDate(System.DateTimeOffset, PrettyDateMode)"/>.
    /// </summary>
    public enum PrettyDateMode
    {        
        /// <summary>
        /// Use simple expressions about the past (ex: "1 hour ago", "3 days
        /// ago").
        /// </summary>
        Past,

        /// <summary>
        /// Use simple expressions about the future and the past (ex: "1 hour
        /// ago", "3 days from now").
        /// </summary>
        Neutral
    }
}
