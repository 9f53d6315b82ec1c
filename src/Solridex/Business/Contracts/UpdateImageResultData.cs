/*
 * Reports one boolean, read from the capitalized JSON key Success, unlike the lower-case keys that
 * most other contracts use.
 */
using Newtonsoft.Json;
using velneNex.Umbrella;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
    [Bindable]
    [Immutable]
    [InternalsWriteableFrom("Solridex.Support.Serialization")]
    public class UpdateImageResultData : ResponseBase
    {
        [JsonProperty("Success")]
        public bool IsSucceed { get; internal set; }
    }
}
