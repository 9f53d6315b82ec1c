/*
 * Holds just the cover string under the key cover, the same key StoryData reads into its Cover
 * property.
 */
using Newtonsoft.Json;
using velneNex.Umbrella;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
    [Bindable]
    [Immutable]
    [InternalsWriteableFrom("Solridex.Support.Serialization")]
    public class UploadStoryCoverResultData : ResponseBase
    {
        [JsonProperty("cover")]
        public string Cover { get; internal set; }
    }
}
