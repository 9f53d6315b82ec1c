/*
 * Holds one paragraph's string id and comment count read from JSON, and inherits the shared error
 * and status fields from ResponseBase.
 */
using velneNex.Umbrella;
using Umbrella.Web.Serialization.Json;
using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
    [Bindable]
    [Immutable]
    [InternalsWriteableFrom("Solridex.Support.Serialization")]
    public partial class ParagraphData : ResponseBase
    {
        /// <summary>
        /// Paragraph ids are strings, unlike part ids.
        /// </summary>
        [JsonProperty("id")]
        public string Id { get; internal set; }

        /// <summary>
        /// A missing key leaves this at 0, so zero cannot distinguish an absent count from a
        /// paragraph with no comments.
        /// </summary>
        [JsonProperty("commentCount")]
        public int CommentCount { get; internal set; }
    }
}
