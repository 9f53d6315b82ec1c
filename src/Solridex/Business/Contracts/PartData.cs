/*
 * Deserializes one part with its id, title, index, media links, counts, flags and a nested text
 * url object. Equals compares a chosen subset of fields, while the hash uses only the id, so parts
 * with the same id always land in the same hash bucket.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using Umbrella.Web.Serialization.Json;
using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
    [Bindable]
    [Immutable]
    [InternalsWriteableFrom("Solridex.Support.Serialization")]
    public partial class PartData : ResponseBase
    {
        [JsonProperty("id")]
        public int Id { get; internal set; }

        [JsonProperty("title")]
        public string Title { get; internal set; }

        [JsonProperty("index")]
        public int Index { get; internal set; }

        [JsonProperty("url")]
        public string Url { get; internal set; }

        [JsonProperty("rating")]
        public int Rating { get; internal set; }

        [JsonProperty("draft")]
        public bool IsDraft { get; internal set; }

        [JsonProperty("modifyDate")]
        public DateTimeOffset? ModifyDate { get; internal set; }

        [JsonProperty("length")]
        public int Length { get; internal set; }

        [JsonProperty("videoId")]
        public string VideoId { get; internal set; }

        [JsonProperty("photoUrl")]
        public string PhotoUrl { get; internal set; }

        [JsonProperty("commentCount")]
        public int CommentCount { get; internal set; }

        [JsonProperty("voteCount")]
        public int VoteCount{ get; internal set; }

        [JsonProperty("readCount")]
        public int ReadCount { get; internal set; }

        [JsonProperty("voted")]
        public bool IsVoted { get; internal set; }

        [JsonProperty("deleted")]
        public bool IsDeleted { get; internal set; }

        [JsonProperty("text_url")]
        public StoryTextUrlData PartTextUrl { get; internal set; }

        /// <summary>
        /// VoteCount, ReadCount, CommentCount, IsVoted and IsDeleted are not listed, so an instance
        /// refreshed with new counts still equals the old one.
        /// </summary>
        private static readonly Func<PartData, IEnumerable<object>> Fields = obj => new object[]
        {
            obj.Id, obj.Title, obj.ModifyDate, obj.VideoId, obj.PhotoUrl, obj.PartTextUrl
        };

        public override bool Equals(object obj)
        {
            return this.Equality().Equal(obj, Fields);
        }

        /// <summary>
        /// Hashes Id alone, and Id is among the Fields that Equals compares, so equal parts share a
        /// hash. Two parts with the same Id but different titles only collide.
        /// </summary>
        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }
}
