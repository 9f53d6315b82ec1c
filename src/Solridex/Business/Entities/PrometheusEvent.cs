using System.Collections.Generic;
using Newtonsoft.Json;
using velneNex.Umbrella;

namespace Solridex.Business.Entities
{
    /// <summary>
    /// An analytics event (reading started or stopped). Events that could not be sent are kept
    /// on disk and sent with the next batch, so this type round-trips through JSON: the
    /// constructor parameters carry the JSON key names.
    /// </summary>
    [Immutable]
    public class PrometheusEvent
    {
        [JsonConstructor]
        public PrometheusEvent(string name, string udid, int userId, long timestamp, Dictionary<string, string> details)
        {
            this.Name = name;
            this.Udid = udid;
            this.UserId = userId;
            this.Timestamp = timestamp;
            this.Details = details;
        }

        /// <summary>
        /// The event name, e.g. "windows:reading::progress:start".
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; }

        /// <summary>
        /// The device id.
        /// </summary>
        [JsonProperty("udid")]
        public string Udid { get; }

        /// <summary>
        /// The user id, -1 when unknown.
        /// </summary>
        [JsonProperty("userId")]
        public int UserId { get; }

        /// <summary>
        /// When the event happened, in Unix seconds.
        /// </summary>
        [JsonProperty("timestamp")]
        public long Timestamp { get; }

        [JsonProperty("details")]
        public Dictionary<string, string> Details { get; }
    }
}
