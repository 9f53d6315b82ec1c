/*
 * Reads unread and total counts from JSON, and a missing key leaves its property at zero.
 */
using velneNex.Umbrella;
using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
    [Bindable]
    [Immutable]
    [InternalsWriteableFrom("Solridex.Support.Serialization")]
    public partial class InboxData
    {
        [JsonProperty("unread")]
        public int Unread { get; internal set; }

        [JsonProperty("total")]
        public int Total { get; internal set; }
    }
}
