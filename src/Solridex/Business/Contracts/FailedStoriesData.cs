/*
 * Carries integer ids that a JSON reply sorts into notFound, inArchive and notAdded lists, each
 * list a separate failure reason.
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
    public partial class FailedStoriesData
    {
        /// <summary>
        /// A missing key leaves its array null, not empty.
        /// </summary>
        [JsonProperty("notFound")]
        public int[] NotFound { get; internal set; }

        [JsonProperty("inArchive")]
        public int[] InArchive { get; internal set; }

        [JsonProperty("notAdded")]
        public int[] NotAdded { get; internal set; }
    }
}
