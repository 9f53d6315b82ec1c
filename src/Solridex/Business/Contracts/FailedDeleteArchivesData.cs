/*
 * Deserializes three lists of integer ids from a JSON reply, one list per failure reason:
 * notFound, notInArchive and notMoved.
 */
using velneNex.Umbrella;
using Newtonsoft.Json;
using Umbrella.Web.Serialization.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
    [Bindable]
    [Immutable]
    [InternalsWriteableFrom("Solridex.Support.Serialization")]
    public partial class FailedDeleteArchivesData
    {
        /// <summary>
        /// An absent key leaves its array null rather than empty, so callers must check for null.
        /// </summary>
        [JsonProperty("notFound")]
        public int[] NotFound { get; internal set; }

        [JsonProperty("notInArchive")]
        public int[] NotInArchive { get; internal set; }

        [JsonProperty("notMoved")]
        public int[] NotMoved { get; internal set; }
    }
}
