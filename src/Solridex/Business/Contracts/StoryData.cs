/*
 * Describes one story as read from JSON, with each property filled from the key named in its
 * JsonProperty attribute. The author and the tag list go through custom deserializers that also
 * accept a plain string. Code can build a story directly through the long constructor instead. Two
 * stories compare on Id, Title and StoryTextUrl, while hashing looks only at Id, a field that
 * Equals also checks. HasDrafts is computed from Parts and has no JSON key.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Newtonsoft.Json;
using Umbrella.Web.Serialization.Json;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
    [Bindable]
    [Immutable]
    [InternalsWriteableFrom("Solridex.Support.Serialization")]
    public partial class StoryData : ResponseBase, IModuleItem
    {
        #region Properties

        [JsonProperty("id")]
        public string Id { get; internal set; }

        [JsonProperty("title")]
        public string Title { get; internal set; }

        [JsonProperty("promoted")]
        public bool IsPromoted { get; internal set; }

        [JsonProperty("caption")]
        public string Caption { get; internal set; }

        [JsonProperty("length")]
        public int Length { get; internal set; }

        [JsonProperty("createDate")]
        public DateTimeOffset? CreateDate { get; internal set; }

        [JsonProperty("modifyDate")]
        public DateTimeOffset? ModifyDate { get; internal set; }

        [JsonProperty("voteCount")]
        public int VoteCount { get; internal set; }

        [JsonProperty("readCount")]
        public int ReadCount { get; internal set; }

        [JsonProperty("commentCount")]
        public int CommentCount { get; internal set; }

        [JsonProperty("language")]
        public LanguageData Language { get; internal set; }

        /// <summary>
        /// UserDataSerializer lets this key hold either a full user object or a bare string, which
        /// becomes a UserData with only Username set.
        /// </summary>
        [JsonProperty("user")]
        [CustomDeserializer(typeof(UserDataSerializer))]
        public UserData User { get; internal set; }

        [JsonProperty("description")]
        public string Description { get; internal set; }

        [JsonProperty("cover")]
        public string Cover { get; internal set; }

        [JsonProperty("coverUrl")]
        public string CoverUrl { get; internal set; }

		[JsonProperty("cover_timestamp")]
		public string CoverTimestamp { get; internal set; }

        [JsonProperty("completed")]
        public bool IsCompleted { get; internal set; }

        /// <summary>
        /// A single integer under category, separate from the categories array below; the long
        /// constructor fills only the array.
        /// </summary>
        [JsonProperty("category")]
        public int Category { get; internal set; }

        [JsonProperty("categories")]
        public int[] Categories { get; internal set; }

        /// <summary>
        /// TagsSerializer accepts either a JSON array or one space-separated string, so "a b" and
        /// ["a","b"] both yield two tags.
        /// </summary>
        [JsonProperty("tags")]
        [CustomDeserializer(typeof(TagsSerializer))]
        public string[] Tags { get; internal set; }

        [JsonProperty("rating")]
        public int Rating { get; internal set; }

        [JsonProperty("mature")]
        public bool IsMature { get; internal set; }

        [JsonProperty("copyright")]
        public int Copyright { get; internal set; }

        [JsonProperty("url")]
        public string Url { get; internal set; }

        /// <summary>
        /// Nullable, so a story can hold no first part id instead of a zero.
        /// </summary>
        [JsonProperty("firstPartId")]
        public int? FirstPartId { get; internal set; }

        [JsonProperty("numParts")]
        public int NumParts { get; internal set; }

        [JsonProperty("firstPublishedPart")]
        public FirstPublishedPartData FirstPublishedPart { get; internal set; }

        [JsonProperty("lastPublishedPart")]
        public LastPublishedPartData LastPublishedPart { get; internal set; }

        [JsonProperty("parts")]
        public PartData[] Parts { get; internal set; }

		public bool HasDrafts
		{
			// Parts goes through Safe() before Any. An empty array gives false, and three parts of
			// which one has IsDraft set give true.
			get { return Parts.Safe().Any(p => p.IsDraft); }
		}

        [JsonProperty("part")]
        public PartData Part { get; internal set; }

        [JsonProperty("deleted")]
        public bool IsDeleted { get; internal set; }

        [JsonProperty("readingPosition")]
        public ReadingPositionData ReadingPosition { get; internal set; }

        [JsonProperty("dateAdded")]
        public DateTimeOffset? DateAdded { get; internal set; }

        [JsonProperty("story_text_url")]
        public StoryTextUrlData StoryTextUrl { get; internal set; }
        
        #endregion

        #region Initialization

        public StoryData()
        {
        }

        /// <summary>
        /// Sets every property except Category and Part, which keep their defaults of zero and
        /// null; HasDrafts then follows from the parts array passed in.
        /// </summary>
        public StoryData(string id, string title, bool isPromoted, string caption, int length, DateTimeOffset? createDate, DateTimeOffset? modifyDate, int voteCount, int readCount, int commentCount, LanguageData language, UserData user, string description, string cover, string coverUrl, string coverTimestamp, bool isCompleted, int[] categories, string[] tags, int rating, bool isMature, int copyright, string url, int? firstPartId, int numParts, FirstPublishedPartData firstPublishedPart, LastPublishedPartData lastPublishedPart, PartData[] parts, bool isDeleted, ReadingPositionData readingPosition, DateTimeOffset? dateAdded, StoryTextUrlData storyTextUrl)
        {
            this.Id = id;
            this.Title = title;
            this.IsPromoted = isPromoted;
            this.Caption = caption;
            this.Length = length;
            this.CreateDate = createDate;
            this.ModifyDate = modifyDate;
            this.VoteCount = voteCount;
            this.ReadCount = readCount;
            this.CommentCount = commentCount;
            this.Language = language;
            this.User = user;
            this.Description = description;
            this.Cover = cover;
            this.CoverUrl = coverUrl;
            this.CoverTimestamp = coverTimestamp;
            this.IsCompleted = isCompleted;
            this.Categories = categories;
            this.Tags = tags;
            this.Rating = rating;
            this.IsMature = isMature;
            this.Copyright = copyright;
            this.Url = url;
            this.FirstPartId = firstPartId;
            this.NumParts = numParts;
            this.FirstPublishedPart = firstPublishedPart;
            this.LastPublishedPart = lastPublishedPart;
            this.Parts = parts;
            this.IsDeleted = isDeleted;
            this.ReadingPosition = readingPosition;
            this.DateAdded = dateAdded;
            this.StoryTextUrl = storyTextUrl;
        }

        #endregion

		/// <summary>
		/// Only these three values take part in Equals, so votes, counts, dates and parts never
		/// change the result. StoryTextUrlData declares no Equals override of its own.
		/// </summary>
		private static readonly Func<StoryData, IEnumerable<object>> Fields = obj => new object[] { obj.Id, obj.Title, obj.StoryTextUrl };

		public override bool Equals(object obj)
		{
			return this.Equality().Equal(obj, Fields);
		}

		public override int GetHashCode()
		{
			// Hashes Id alone, which Equals also compares, so stories judged equal share a hash; a
			// story with a null Id hashes to 0.
			return this.Id != null ? this.Id.GetHashCode() : 0;
		}

    }
}
