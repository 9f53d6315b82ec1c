using Solridex.Business.Contracts;

namespace Solridex.Business.Extensions
{
	public static class PagedCommentsExtensions
	{
	    /// <summary>
	    /// Takes a <see cref="CommentsResponseData"/>, and returns its values as a <see cref="PagedComments"/> object.
	    /// </summary>
	    /// <param name="response">The <see cref="CommentsResponseData"/> to convert.</param>
	    /// <returns>The corresponding <see cref="PagedComments"/> value, with default <see cref="CommentSortType"/>.</returns>
	    public static PagedComments ToPagedComments(this CommentsResponseData response)
	    {
	        // A null response gives a PagedComments with no next URL and no items.
	        return new PagedComments(response?.NextUrl, response?.Comments);
	    }

	    /// <summary>
	    /// Takes a <see cref="CommentWithRepliesResponseData"/>, and returns its values as a <see cref="PagedComments"/> object.
	    /// </summary>
	    /// <param name="response">The <see cref="CommentWithRepliesResponseData"/> to convert.</param>
	    /// <returns>The corresponding <see cref="PagedComments"/> value, with default <see cref="CommentSortType"/>.</returns>
	    public static PagedComments ToPagedComments(this CommentWithRepliesResponseData response)
	    {
	        // For a comment with replies, the replies become the page items.
	        return new PagedComments(response?.NextUrl, response?.Replies);
	    }

	    /// <summary>
	    /// Returns a new <see cref="PagedComments"/> value with an updated total item count.
	    /// </summary>
	    /// <param name="pagedComments">The <see cref="PagedComments"/>.</param>
	    /// <param name="updatedTotalItemCount">The updated total item count.</param>
	    /// <returns>The updated value of <see cref="PagedComments"/>.</returns>
	    public static PagedComments WithUpdatedTotalItemCount(this PagedComments pagedComments, int updatedTotalItemCount)
	    {
	        // This builds a new value with the same next page URL and items. Only the total count
	        // is replaced.
	        return new PagedComments(updatedTotalItemCount, pagedComments.NextPageUrl, pagedComments.Items);
	    }
	}
}
