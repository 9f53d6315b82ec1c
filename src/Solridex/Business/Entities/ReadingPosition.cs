using System;
using Solridex.Business.Contracts;
using velneNex.Umbrella;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Entities
{
    /// <summary>
    /// Where the user is in a story: the part, and the progress (0 to 1) inside it.
    /// </summary>
    [Bindable]
    [Immutable]
    public class ReadingPosition
    {
        /// <summary>
        /// The start of a part: no progress and no read date yet.
        /// </summary>
        public ReadingPosition(string storyId, int partId)
            : this(storyId, partId, null, null)
        {
        }

        public ReadingPosition(string storyId, int partId, double? progress, DateTimeOffset? latestReadDate)
        {
            this.StoryId = storyId;
            this.PartId = partId;
            this.Progress = progress;
            this.LatestReadDate = latestReadDate;
        }

        public string StoryId { get; }

        public int PartId { get; }

        /// <summary>
        /// The progress inside the part, from 0 to 1; null when unknown.
        /// </summary>
        public double? Progress { get; }

        public DateTimeOffset? LatestReadDate { get; }

        /// <summary>
        /// The contract form sent to and kept for the server (the inverse of
        /// ReadingPositionDataExtensions.ToBusinessReadingPosition).
        /// </summary>
        public ReadingPositionData ToClientReadingPosition()
        {
            return new ReadingPositionData(PartId, Progress ?? 0, LatestReadDate);
        }
    }
}
