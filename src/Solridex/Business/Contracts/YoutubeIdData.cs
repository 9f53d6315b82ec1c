/*
 * Pairs a kind string with a videoId and serves as the id of YoutubeItemData. Unlike most
 * contracts here, it does not derive from ResponseBase. Equals and GetHashCode both use these two
 * fields, so two instances holding the same pair compare by value under whatever comparison the
 * Equality helper performs.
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
    public class YoutubeIdData
    {
        #region Properties

        [JsonProperty("kind")]
        public string Kind { get; internal set; }

        [JsonProperty("videoId")]
        public string VideoId { get; internal set; }

        #endregion

        private static readonly Func<YoutubeIdData, IEnumerable<object>> Fields = obj => new object[] { obj.Kind, obj.VideoId };

        public override bool Equals(object obj)
        {
            return this.Equality().Equal(obj, Fields);
        }

        public override int GetHashCode()
        {
            return this.Equality().GetHashCode(Fields);
        }
    }
}
