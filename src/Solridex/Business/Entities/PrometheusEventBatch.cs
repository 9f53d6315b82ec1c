using Newtonsoft.Json;
using velneNex.Umbrella;

namespace Solridex.Business.Entities
{
    /// <summary>
    /// The analytics events sent in one request.
    /// </summary>
    [Immutable]
    public class PrometheusEventBatch
    {
        public PrometheusEventBatch(long timestamp, PrometheusEvent[] events)
        {
            this.Timestamp = timestamp;
            this.Events = events;
        }

        /// <summary>
        /// When the batch was sent, in Unix seconds.
        /// </summary>
        [JsonProperty("timestamp")]
        public long Timestamp { get; }

        [JsonProperty("events")]
        public PrometheusEvent[] Events { get; }
    }
}
