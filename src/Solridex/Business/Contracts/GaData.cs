/*
 * Holds three values read from JSON: two integers, logged and group, and created, which is kept as
 * a raw string.
 */
using velneNex.Umbrella;
using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
    [Bindable]
    [Immutable]
    [InternalsWriteableFrom("Solridex.Support.Serialization")]
    public partial class GaData
    {
        [JsonProperty("logged")]
        public int Logged { get; internal set; }

        /// <summary>
        /// No parsing happens here, so callers get the string exactly as sent.
        /// </summary>
        [JsonProperty("created")]
        public string Created { get; internal set; }

        [JsonProperty("group")]
        public int Group { get; internal set; }
    }
}
