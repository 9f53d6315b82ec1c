using System.Linq;
using Windows.UI;
using Solridex.Business.Contracts;

namespace Solridex.Presentation.Content.Comments
{
    /// <summary>
    /// One batch of comment list updates: ids to remove, view models to add, and the paging state
    /// after the change.
    /// </summary>
    public class CommentListChanges
	{
		/// <summary>
		/// Gets the removed.
		/// </summary>
		/// <value>The removed.</value>
        public string[] Removed { get; }

		/// <summary>
		/// Gets the added.
		/// </summary>
		/// <value>The added.</value>
        public CommentViewModel[] Added { get; }

        public PagedComments LatestPagingInfo { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommentListChanges"/> class.
        /// </summary>
		/// <param name="latestPagingInfo"></param>
        /// <param name="idsOfRemovedComments">The ids of removed comments.</param>
        /// <param name="viewModelsForCommentsToAdd">The view models for comments to add.</param>
        public CommentListChanges(PagedComments latestPagingInfo, string[] idsOfRemovedComments = null, CommentViewModel[] viewModelsForCommentsToAdd = null)
        {
            LatestPagingInfo = latestPagingInfo;
            // Null inputs become empty arrays, so Removed and Added are never null; a given array
            // is copied, so later changes to it do not reach this object.
            Removed = (idsOfRemovedComments ?? Enumerable.Empty<string>()).ToArray();
            Added = (viewModelsForCommentsToAdd ?? Enumerable.Empty<CommentViewModel>()).ToArray();
        }
    }
}
