/*
 * Reads an id and an optional creation timestamp from a JSON object.
 */
using Newtonsoft.Json;
using velneNex.Umbrella;
using System;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
    [Bindable]
    [Immutable]
    [InternalsWriteableFrom("Solridex.Support.Serialization")]
    public partial class FirstPublishedPartData
    {
        [JsonProperty("id")]
        public int Id { get; internal set; }

        /// <summary>
        /// Nullable, so an absent or null createDate stays null instead of becoming a default
        /// timestamp.
        /// </summary>
        [JsonProperty("createDate")]
        public DateTimeOffset? CreateDate { get; internal set; }
    }
}
