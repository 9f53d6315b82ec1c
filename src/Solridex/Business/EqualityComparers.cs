/*
 * Provides a shared comparer that treats two StoryData objects as the same story when their Id
 * strings match with ordinal, case-insensitive comparison. It can be used for Distinct or hash
 * sets of stories.
 */
using System;
using System.Collections.Generic;
using Solridex.Business.Contracts;

namespace Solridex.Business
{
    public static class EqualityComparers
    {
        /// <summary>
        /// Stories are the same story when their ids are equal, ignoring case.
        /// </summary>
        public static readonly IEqualityComparer<StoryData> StoryDataIdEqualityComparer = new StoryDataIdComparer();

        private sealed class StoryDataIdComparer : IEqualityComparer<StoryData>
        {
            public bool Equals(StoryData x, StoryData y)
            {
                if (ReferenceEquals(x, y))
                {
                    return true;
                }

                // Two distinct objects whose ids are both null compare equal, because
                // string.Equals(null, null) is true.
                return x != null && y != null && string.Equals(x.Id, y.Id, StringComparison.OrdinalIgnoreCase);
            }

            public int GetHashCode(StoryData obj)
            {
                // Hashing matches Equals. "AbC" and "abc" give the same hash, and a null story or
                // null id gives 0.
                return obj?.Id == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(obj.Id);
            }
        }
    }
}
