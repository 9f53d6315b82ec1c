using System.Linq;
using Solridex.Business.Contracts;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;

namespace Solridex.Business.Entities
{
    /// <summary>
    /// Comments added or removed on this device, pushed to the comment lists so they update
    /// without a new fetch.
    /// </summary>
    [Immutable]
    public class LocalCommentsDataChangeInfo
    {
        public LocalCommentsDataChangeInfo(CommentData[] added, string[] removedIds, CommentListType? targetList)
        {
            this.Added = added ?? new CommentData[0];
            this.Removed = removedIds ?? new string[0];
            this.TargetList = targetList;
        }

        /// <summary>
        /// The comments added; empty when none.
        /// </summary>
        public CommentData[] Added { get; }

        /// <summary>
        /// The ids of the comments removed; empty when none.
        /// </summary>
        public string[] Removed { get; }

        /// <summary>
        /// The list the added comments belong to; null when not known.
        /// </summary>
        public CommentListType? TargetList { get; }

        public bool HasChanges => Added.Safe().Any() || Removed.Safe().Any();

        /// <summary>
        /// Whether the change concerns the given list: it targets that list (or no list in
        /// particular), and it removes comments or adds comments that belong to the list.
        /// </summary>
        public bool HasChangesForList(CommentListIdentity listIdentity)
        {
            if (TargetList.HasValue && TargetList.Value != listIdentity.ListType)
            {
                return false;
            }

            return Removed.Safe().Any() || Added.Safe().Any(comment => listIdentity.Filter(comment));
        }
    }
}
