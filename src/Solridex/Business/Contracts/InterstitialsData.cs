/*
 * Deserializes a reply with a type, an impression id and arrays of stories and users. It also
 * inherits the error and result fields of ResponseBase.
 */
using System;
using System.Collections.Generic;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
    [Bindable]
    [Immutable]
    [InternalsWriteableFrom("Solridex.Support.Serialization")]
    public partial class InterstitialsData : ResponseBase
    {
        [JsonProperty("type")]
        public string Type { get; internal set; }

        [JsonProperty("impressionId")]
        public string ImpressionId { get; internal set; }

        [JsonProperty("stories")]
        public StoryData[] Stories { get; internal set; }

        [JsonProperty("users")]
        public UserData[] Users { get; internal set; }

        /// <summary>
        /// Equals and GetHashCode both draw on this one selector, so the values they compare and
        /// the values they hash stay the same. A new field affects equality only once it is added
        /// here.
        /// </summary>
        private static readonly Func<InterstitialsData, IEnumerable<object>> Fields = obj => new object[]
        {
            obj.Type, obj.ImpressionId, obj.Stories, obj.Users
        };

        public override int GetHashCode()
        {
            return this.Equality().GetHashCode(Fields);
        }

        public override bool Equals(object obj)
        {
            return this.Equality().Equal(obj, Fields);
        }
    }
}
