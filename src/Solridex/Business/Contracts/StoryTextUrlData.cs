/*
 * Holds the two strings from the JSON keys text and refresh_token that StoryData keeps as
 * StoryTextUrl; with no Equals override, instances compare by reference.
 */
using Newtonsoft.Json;
using velneNex.Umbrella;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
    [Bindable]
    [Immutable]
    [InternalsWriteableFrom("Solridex.Support.Serialization")]
    public class StoryTextUrlData
    {
        [JsonProperty("text")]
        public string Text { get; internal set; }

        [JsonProperty("refresh_token")]
        public string RefreshToken { get; internal set; }
    }
}
