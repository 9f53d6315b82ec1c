using Newtonsoft.Json;
using velneNex.Umbrella;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Entities
{
    /// <summary>
    /// A custom field of a support ticket: the field id and its value.
    /// </summary>
    [Bindable]
    [Immutable]
    public class ZendeskField
    {
        public ZendeskField(string key, string value)
        {
            this.Key = key;
            this.Value = value;
        }

        [JsonProperty("Key")]
        public string Key { get; }

        [JsonProperty("Value")]
        public string Value { get; }
    }
}
