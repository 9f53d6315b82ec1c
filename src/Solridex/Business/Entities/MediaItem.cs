/*
 * Describes one media entry by its type, display URL and video id, all fixed at construction; hash
 * and equality are both computed from the same three values.
 */
using System;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Entities
{
    [Immutable]
    [Bindable]
    public class MediaItem
    {
        public MediaItem(MediaType type, string displayUrl, string videoId)
        {
            this.Type = type;
            this.DisplayUrl = displayUrl;
            this.VideoId = videoId;
        }

        public MediaType Type { get; }
        public string DisplayUrl { get; }
        public string VideoId { get; }

        public override int GetHashCode()
        {
            return this.Equality().GetHashCode(Fields);
        }

        public override bool Equals(object obj)
        {
            return this.Equality().Equal(obj, Fields);
        }

        /// <summary>
        /// Shared by GetHashCode and Equals so both use the same fields in the same order; a field
        /// added here changes both together.
        /// </summary>
        private static readonly Func<MediaItem, object[]> Fields =
            obj => new object[] { obj.Type, obj.DisplayUrl, obj.VideoId };
    }
}
