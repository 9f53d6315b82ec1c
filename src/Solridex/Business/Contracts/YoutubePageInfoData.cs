/*
 * Two counts read from totalResults and resultsPerPage; the class has no equality override, so
 * instances compare by reference.
 */
using velneNex.Umbrella;
using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
    [Bindable]
    [Immutable]
    [InternalsWriteableFrom("Solridex.Support.Serialization")]
    public class YoutubePageInfoData
    {
        #region Properties

        [JsonProperty("totalResults")]
        public int TotalResults { get; internal set; }

        [JsonProperty("resultsPerPage")]
        public int ResultsPerPage { get; internal set; }

        #endregion
    }
}
