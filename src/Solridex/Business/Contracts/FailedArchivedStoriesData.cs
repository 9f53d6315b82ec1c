/*
 * Deserializes three lists of integer ids from a JSON reply, one list per failure reason:
 * notFound, notInLibrary and notMoved.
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
    public partial class FailedArchivedStoriesData
    {
        /// <summary>
        /// A key absent from the JSON leaves its array null, not empty, so check for null before
        /// iterating.
        /// </summary>
        [JsonProperty("notFound")]
        public int[] NotFound { get; internal set; }

        [JsonProperty("notInLibrary")]
        public int[] NotInLibrary { get; internal set; }

        [JsonProperty("notMoved")]
        public int[] NotMoved { get; internal set; }
    }
}
