/*
 * One item of a YouTube result, with kind, etag, an id object and a snippet. Equality and hashing
 * use only Etag and Id, so Kind and Snippet never affect them. Id is a YoutubeIdData, whose own
 * Equals compares its kind and video id, so two separately read ids with the same pair can still
 * match.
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
    public class YoutubeItemData
    {
        #region Properties

        [JsonProperty("kind")]
        public string Kind { get; internal set; }

        [JsonProperty("etag")]
        public string Etag { get; internal set; }

        [JsonProperty("id")]
        public YoutubeIdData Id { get; internal set; }

        [JsonProperty("snippet")]
        public YoutubeSnippetData Snippet { get; internal set; }

        #endregion

        private static readonly Func<YoutubeItemData, IEnumerable<object>> Fields = obj => new object[] { obj.Etag, obj.Id };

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
