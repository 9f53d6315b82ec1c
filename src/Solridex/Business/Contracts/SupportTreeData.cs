/*
 * Root of the support data: the top-level flows plus a zendeskFields string array, the same key
 * that each SupportNodeData also carries.
 */
using Newtonsoft.Json;
using velneNex.Umbrella;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
    [Bindable]
    [Immutable]
    [InternalsWriteableFrom("Solridex.Support.Serialization")]
    public class SupportTreeData : ResponseBase
    {
        [JsonProperty("zendeskFields")]
        public string[] ZendeskFields { get; internal set; }

        [JsonProperty("flows")]
        public ReportFlowData[] Flows { get; internal set; }
    }
}
