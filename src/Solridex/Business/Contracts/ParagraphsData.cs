/*
 * Wraps an array of ParagraphData from the paragraphs key, with the error fields of ResponseBase,
 * and a missing key leaves the array null.
 */
using Newtonsoft.Json;
using velneNex.Umbrella;
using Umbrella.Web.Serialization.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
    [Bindable]
    [Immutable]
    [InternalsWriteableFrom("Solridex.Support.Serialization")]
    public partial class ParagraphsData : ResponseBase
    {
        [JsonProperty("paragraphs")]
        public ParagraphData[] Paragraphs { get; internal set; }
    }
}
