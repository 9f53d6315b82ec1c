using System;
using Solridex.Business.Contracts;
using velneNex.Umbrella;

namespace Solridex.Business.Entities
{
    /// <summary>
    /// Which comment list a view shows: its type, and which comments belong to it (used to route
    /// comments added on this device to the right list).
    /// </summary>
    [Immutable]
    public class CommentListIdentity
    {
        public CommentListIdentity(CommentListType listType, Func<CommentData, bool> filter)
        {
            this.ListType = listType;
            this.Filter = filter ?? (comment => true);
        }

        public CommentListType ListType { get; }

        /// <summary>
        /// Whether a comment belongs to this list.
        /// </summary>
        public Func<CommentData, bool> Filter { get; }

        /// <summary>
        /// Whether the list holds the replies to a comment.
        /// </summary>
        public bool IsReplyList => ListType == CommentListType.Replies;
    }
}
