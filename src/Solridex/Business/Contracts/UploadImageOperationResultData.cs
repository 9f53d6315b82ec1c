/*
 * Result of an image upload read from capitalized JSON keys: a Count plus arrays of URLs, widths
 * and heights. Nothing here checks that Count matches the array lengths.
 */
using Newtonsoft.Json;
using velneNex.Umbrella;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
    [Bindable]
    [Immutable]
    [InternalsWriteableFrom("Solridex.Support.Serialization")]
    public class UploadImageOperationResultData : ResponseBase
    {
        [JsonProperty("Count")]
        public int Count { get; internal set; }

        [JsonProperty("Urls")]
        public string[] Urls { get; internal set; }

        [JsonProperty("Widths")]
        public int[] Widths { get; internal set; }

        [JsonProperty("Heights")]
        public int[] Heights { get; internal set; }
    }
}
