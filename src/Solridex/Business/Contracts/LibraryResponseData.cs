/*
 * Reads one page of library stories with the reported total, a sync timestamp and a nextUrl,
 * alongside the error fields of ResponseBase.
 */
using Windows.UI.Xaml.Data;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using Umbrella.Web.Serialization.Json;
using Newtonsoft.Json;

namespace Solridex.Business.Contracts
{
    [Bindable]
    [Immutable]
    [InternalsWriteableFrom("Solridex.Support.Serialization")]
    public partial class LibraryResponseData : ResponseBase
    {
        [JsonProperty("stories")]
        public StoryData[] StoriesInLibrary { get; internal set; }

        /// <summary>
        /// Read from the JSON total key, so it is set independently of the length of the
        /// StoriesInLibrary array.
        /// </summary>
        [JsonProperty("total")]
        public int NumberOfStoriesInLibrary { get; internal set; }

        [JsonProperty("last_sync_timestamp")]
        public long LastSyncTimestamp { get; internal set; }

        [JsonProperty("nextUrl")]
        public string NextUrl { get; internal set; }
    }
}
