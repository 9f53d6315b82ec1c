/*
 * Maps five JSON booleans to visibility flags for title, categories, more, read count and vote
 * count, and a key missing from the JSON leaves its flag false.
 */
using velneNex.Umbrella;
using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
    [Bindable]
    [Immutable]
    [InternalsWriteableFrom("Solridex.Support.Serialization")]
    public partial class ShowData
    {
        /// <summary>
        /// The JSON key is plain title, read here as a boolean rather than text.
        /// </summary>
        [JsonProperty("title")]
        public bool IsTitleVisible { get; internal set; }

        [JsonProperty("categories")]
        public bool IsCategoriesVisible { get; internal set; }

        [JsonProperty("more")]
        public bool IsMoreVisible { get; internal set; }

        [JsonProperty("readCount")]
        public bool IsReadCountVisible { get; internal set; }

        [JsonProperty("voteCount")]
        public bool IsVoteCountVisible { get; internal set; }
    }
}
