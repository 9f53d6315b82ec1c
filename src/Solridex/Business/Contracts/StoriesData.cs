/*
 * Reads a page of stories together with a reading list id and name, a filter, categories, tags, a
 * total and a nextUrl. It serves paging through IPagedResponse.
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
    public partial class StoriesData : ResponseBase, IPagedResponse
    {
        /// <summary>
        /// Read from the generic id key and exposed as the reading list's id.
        /// </summary>
        [JsonProperty("id")]
        public int ReadingListId { get; internal set; }

        [JsonProperty("name")]
        public string ReadingListName { get; internal set; }

        [JsonProperty("stories")]
        public StoryData[] Stories { get; internal set; }

        [JsonProperty("total")]
        public int Total { get; internal set; }

        [JsonProperty("filter")]
        public string Filter { get; internal set; }

        [JsonProperty("categories")]
        public CategoryData[] Categories { get; internal set; }

        [JsonProperty("tags")]
        public TagData[] Tags { get; internal set; }
        
        [JsonProperty("nextUrl")]
        public string NextUrl { get; internal set; }  

        /// <summary>
        /// Only the list id, the name, the total and nextUrl take part in equality. Two pages
        /// holding different Stories, Categories, Tags or Filter still compare equal and hash
        /// alike.
        /// </summary>
        private static readonly Func<StoriesData, IEnumerable<object>> Fields = obj => new object[]
        {
            obj.ReadingListId, obj.ReadingListName, obj.Total, obj.NextUrl
        };

        /// <summary>
        /// Shares the Fields selector with Equals, so the hash and equality stay consistent.
        /// </summary>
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
