/*
 * Deserializes a reading list with its owner, story count, cover sources, featured flags,
 * background and tags. The cover and the featured flag each arrive under two keys. SafeCover and
 * SafeIsFeatured merge each pair, and equality uses the merged values.
 */
using System;
using System.Collections.Generic;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using Newtonsoft.Json;
using Umbrella.Web.Serialization.Json;
using System.Diagnostics.CodeAnalysis;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
    [Bindable]
    [Immutable]
    [InternalsWriteableFrom("Solridex.Support.Serialization")]
    public partial class ReadingListData : ResponseBase
    {
        [JsonProperty("id")]
        public string Id { get; internal set; }

        [JsonProperty("name")]

        public string Name { get; internal set; }


        [JsonProperty("user")]
        public UserData User { get; internal set; }

        [JsonProperty("numStories")]
        public int NumStories { get; internal set; }

        [JsonProperty("sample_covers")]
        public string[] SampleCovers { get; internal set; }

        [JsonProperty("cover")]
        public string Cover { get; internal set; }

        [JsonProperty("coverUrl")]
        public string CoverUrl { get; internal set; }

        /// <summary>
        /// Prefers Cover when it passes HasValueTrimmed and otherwise returns CoverUrl, which may
        /// itself be null.
        /// </summary>
        public string SafeCover { get { return Cover.HasValueTrimmed() ? Cover : CoverUrl; } }

        [JsonProperty("featured")]
        public bool IsFeatured { get; internal set; }

        [JsonProperty("isFeatured")]
        public bool IsFeatured2 { get; internal set; }

        /// <summary>
        /// True if either featured or isFeatured is true, and false when both keys are missing.
        /// </summary>
        public bool SafeIsFeatured { get { return IsFeatured || IsFeatured2; } }

        [JsonProperty("background")]
        public string Background { get; internal set; }

       [JsonProperty("Tags")]
        public string[] Tags { get; internal set; }

        /// <summary>
        /// Compares the merged SafeCover and SafeIsFeatured rather than the raw keys. Background,
        /// Tags and SampleCovers take no part in equality.
        /// </summary>
        private static readonly Func<ReadingListData, IEnumerable<object>> Fields = obj => new object[] 
        { 
            obj.Id, obj.Name, obj.User, obj.NumStories, obj.SafeCover, obj.SafeIsFeatured
        };

        public override bool Equals(object obj)
        {
            return this.Equality().Equal(obj, Fields);
        }

        /// <summary>
        /// Hashes Id only, and a null Id hashes to 0. Id is compared in Equals, so equal lists
        /// share a hash.
        /// </summary>
        public override int GetHashCode()
        {
            return Id?.GetHashCode() ?? 0;
        }
    }
}
