/*
 * Helpers over StoryData: one rebuilds a story with a new reading position, the other looks up the
 * reading position of the story's target part.
 */
using Solridex.Business.Contracts;
using Solridex.Business.Entities;

namespace Solridex.Business.Extensions
{
    public static class StoryDataExtensions
    {
        public static StoryData WithReadingPosition(this StoryData storyData, ReadingPositionData updatedReadingPosition)
        {
            // Copies every other value across by position, so the argument order must follow the
            // StoryData constructor exactly, and a new constructor parameter needs adding here.
            return new StoryData(
                 storyData.Id, storyData.Title, storyData.IsPromoted, storyData.Caption, storyData.Length,
                 storyData.CreateDate, storyData.ModifyDate, storyData.VoteCount, storyData.ReadCount, storyData.CommentCount,
                 storyData.Language, storyData.User, storyData.Description, storyData.Cover, storyData.CoverUrl,
                 storyData.CoverTimestamp, storyData.IsCompleted, storyData.Categories, storyData.Tags, storyData.Rating,
                 storyData.IsMature, storyData.Copyright, storyData.Url, storyData.FirstPartId, storyData.NumParts,
                 storyData.FirstPublishedPart, storyData.LastPublishedPart, storyData.Parts, storyData.IsDeleted,
                  updatedReadingPosition, storyData.DateAdded, storyData.StoryTextUrl
            );
        }

        public static ReadingPosition TryGetReadingPositionForTargetPart(this StoryData storyData)
        {
            var part = storyData.Part;

            // A story without a loaded part has no reading position, so null is returned instead
            // of calling into the part.
            if (part == null) return null;

            return part.GetReadingPositionFromPart(storyData.Id);
        }
    }
}
