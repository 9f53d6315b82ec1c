/*
 * Reads an id, a name and an English name from JSON, taking the English name from the snake_case
 * key name_english rather than a camelCase key.
 */
using Newtonsoft.Json;
using velneNex.Umbrella;
using Umbrella.Web.Serialization.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
    [Immutable]
    [Bindable]
    [InternalsWriteableFrom("Solridex.Support.Serialization")]
    public partial class PreferredCategoryData
    {
        [JsonProperty("id")]
        public string Id { get; internal set; }

        [JsonProperty("name")]
        public string Name { get; internal set; }

        [JsonProperty("name_english")]
        public string NameEnglish { get; internal set; }
    }
}
