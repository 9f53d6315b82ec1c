using System;

namespace Solridex.Business.Contracts
{
    public partial class StoryData
    {
        /// <summary>
        /// ModifyDate in UTC; null when unknown.
        /// </summary>
        public DateTime? ModifyDateUTC => ModifyDate?.UtcDateTime;

        /// <summary>
        /// When the story was started (its creation date); DateTimeOffset.MinValue when unknown.
        /// </summary>
        public DateTimeOffset Started => CreateDate ?? DateTimeOffset.MinValue;

        /// <summary>
        /// A shallow copy: the arrays and nested objects are shared with this story.
        /// </summary>
        public StoryData Clone()
        {
            return (StoryData)MemberwiseClone();
        }

        /// <summary>
        /// This story with its author's data taken from <paramref name="user"/> when the story has
        /// no author or the same author (by username, ignoring case); otherwise this story.
        /// </summary>
        public StoryData Merge(UserData user)
        {
            if (user == null
                || (User != null && !string.Equals(User.Username, user.Username, StringComparison.OrdinalIgnoreCase)))
            {
                return this;
            }

            var merged = Clone();
            merged.User = user;
            return merged;
        }
    }
}
