/*
 * Reads an array of search terms and a total from JSON, plus the error fields of ResponseBase. The
 * total comes from its own key, not from the array length.
 */
using velneNex.Umbrella;
using Newtonsoft.Json;
using Umbrella.Web.Serialization.Json;
using System.Diagnostics.CodeAnalysis;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
    [Bindable]
    [Immutable]
    [InternalsWriteableFrom("Solridex.Support.Serialization")]
    public partial class RecommendedSearchTermsData : ResponseBase
    {
        [JsonProperty("search_terms")]
        public string[] SearchTerms { get; internal set; }

        [JsonProperty("total")]
        public int Total { get; internal set; }
    }
}
