/*
 * Reads a page of feed entries with the paging values hasMore and nextUrl, two unread counts and a
 * total. It exposes these through IPagedResponse.
 */
using System.Diagnostics.CodeAnalysis;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using Umbrella.Web.Serialization.Json;
using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
    [Bindable]
    [Immutable]
    [InternalsWriteableFrom("Solridex.Support.Serialization")]
    public partial class NotificationsData : ResponseBase, IPagedResponse
    {
        [JsonProperty("feed")]
        public FeedData[] Feed { get; internal set; }

        [JsonProperty("hasMore")]
        public bool HasMore { get; internal set; }

        /// <summary>
        /// Unread and UnreadTotal come from separate keys, unread and unreadTotal, and neither is
        /// derived from the other here.
        /// </summary>
        [JsonProperty("unread")]
        public int Unread { get; internal set; }

        [JsonProperty("unreadTotal")]
        public int UnreadTotal { get; internal set; }
        
        [JsonProperty("nextUrl")]
        public string NextUrl { get; internal set; }

        [JsonProperty("total")]
        public int Total { get; internal set; }
    }
}
