/*
 * Describes one node of a support flow as read from JSON: display strings, a type tag, extra
 * string fields, optional extras and a Submittable flag. It holds no logic of its own.
 */
using Newtonsoft.Json;
using velneNex.Umbrella;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
    [Bindable]
    [Immutable]
    [InternalsWriteableFrom("Solridex.Support.Serialization")]
    public class SupportNodeData
    {

        [JsonProperty("id")]
        public string Id { get; internal set; }

        [JsonProperty("type")]
        public string Type { get; internal set; }

        [JsonProperty("title")]
        public string Title { get; internal set; }

        [JsonProperty("subtitle")]
        public string Subtitle { get; internal set; }

        [JsonProperty("zendeskString")]
        public string ZendeskString { get; internal set; }

        [JsonProperty("zendeskFields")]
        public string[] ZendeskFields { get; internal set; }

        /// <summary>
        /// Links onward to a ReportFlowData, the same type that SupportTreeData lists under its
        /// flows key.
        /// </summary>
        [JsonProperty("next")]
        public ReportFlowData Next { get; internal set; }

        [JsonProperty("extras")]
        public ReportExtraData[] Extras { get; internal set; }

        [JsonProperty("submittable")]
        public bool Submittable { get; internal set; }
    }
}
