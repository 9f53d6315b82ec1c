using System;
using Windows.UI.Xaml.Data;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using Umbrella.Web.Serialization.Json;
using Newtonsoft.Json;
using System.Globalization;
using System.Diagnostics;

namespace Solridex.Business.Contracts
{
    [Bindable]
    [Immutable]
    [InternalsWriteableFrom("Solridex.Support.Serialization")]
    public partial class ReadingPositionData : ResponseBase
    {
        // It's important that we culture sensitively convert to/from a DateTimeOffset. We want
        // to use the _default_ formatting for the culture that the user is using. Even then
        // there are specific formats we may need to try to parse. Rather than encode this logic
        // in multiple places, we package it up into a 'reusable' parser that's available for anyone
        // who needs to deserialize one of these DTOs. Caching the parser results avoids the
        // duplication.
        private readonly Func<string, DateTimeOffset?> _parser;
        /// <summary>
        /// Captured once, when the type is first used, so a culture change later in the session
        /// does not affect formatting or parsing.
        /// </summary>
        private static readonly IFormatProvider ReadingDateConversionCulture = CultureInfo.CurrentCulture;

        public ReadingPositionData()
        {
            // Memoized, so repeated reads of LastReadDate reuse the parsed value. Each instance
            // gets its own cache.
            _parser = Funcs.CreateMemoized<string, DateTimeOffset?>((string readDate) =>
            {
                // Null or empty text, and the all-zero date the server sends, both mean "never
                // read" and give null.
                if (LastReadDateString.IsNullOrEmpty() || LastReadDateString == "0000-00-00T00:00:00Z")
                {
                    return null;
                }

                DateTimeOffset result;
                // Parses with the captured culture. AssumeUniversal treats text without an offset
                // as UTC. Text that cannot be parsed gives null rather than throwing.
                return DateTimeOffset.TryParse(
                    input: LastReadDateString, 
                    formatProvider: ReadingDateConversionCulture, 
                    styles: DateTimeStyles.AssumeUniversal,
                    result: out result) ? result : (DateTimeOffset?)null;
            });
        }

        public ReadingPositionData(int partId, double position, DateTimeOffset? lastReadDate = null)
            : this()
        {
            PartId = partId;
            Position = position;
            // Stored in UTC using the "u" pattern. For example, 16:05 at +02:00 is written as "...
            // 14:05:00Z". A null date stores null, which reads back as null.
            LastReadDateString = lastReadDate.HasValue ? lastReadDate.Value.UtcDateTime.ToString("u", ReadingDateConversionCulture) : null;
        }

        [JsonProperty("partId")]
        public int PartId { get; internal set; }

        [JsonProperty("position")]
        public double Position { get; internal set; }

        [JsonProperty("lastReadDate")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public string LastReadDateString { get; internal set; }

        /// <summary>
        /// Null is mapped to an empty string before reaching the memoized parser, which also yields
        /// null.
        /// </summary>
        public DateTimeOffset? LastReadDate { get { return _parser(LastReadDateString ?? string.Empty); } }
    }
}
