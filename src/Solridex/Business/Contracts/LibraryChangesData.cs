/*
 * Deserializes a batch of library changes plus a sync timestamp. Each change entry carries an id,
 * an operation string, parts, a position, a date added, a title, a writer name and a cover url.
 */
using System;
using Umbrella.Web.Serialization.Json;
using Newtonsoft.Json;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
    [Bindable]
    [Immutable]
    [InternalsWriteableFrom("Solridex.Support.Serialization")]
    public partial class LibraryChangesData : ResponseBase
    {
        [JsonProperty("changes")]
        public LibraryChangeData[] Changes { get; internal set; }

        /// <summary>
        /// A plain long, so a reply without last_sync_timestamp yields 0.
        /// </summary>
        [JsonProperty("last_sync_timestamp")]
        public long LastSyncTimestamp { get; internal set; }
    }

    [Bindable]
    [Immutable]
    [InternalsWriteableFrom("Solridex.Support.Serialization")]
    public partial class LibraryChangeData
    {
        [JsonProperty("id")]
        public string Id { get; internal set; }

        [JsonProperty("parts")]
        public LibraryChangePartData[] Parts { get; internal set; }
        
        /// <summary>
        /// Kept as the raw op string from JSON, with no mapping to named values here.
        /// </summary>
        [JsonProperty("op")]
        public string Operation { get; internal set; }

        [JsonProperty("position")]
        public double Position { get; internal set; }  

        /// <summary>
        /// Nullable, so a change without dateAdded keeps null instead of a default date.
        /// </summary>
        [JsonProperty("dateAdded")]
        public DateTimeOffset? DateAdded { get; internal set; }

        [JsonProperty("writer")]
        public string WriterName { get; internal set; }

        [JsonProperty("title")]
        public string Title { get; internal set; }

        [JsonProperty("cover_url")]
        public string CoverUrl { get; internal set; }
    }
}
