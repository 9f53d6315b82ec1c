/*
 * Comment operations for story parts, inline paragraphs and reply threads. Reads and posts return
 * tasks that take a CancellationToken first, while local comment changes and reply counts are
 * observables keyed by a list identity or a comment id.
 */
using Solridex.Business.Entities;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.Business.Contracts
{
	public interface ICommentsService
	{
		IObservable<LocalCommentsDataChangeInfo> GetAndObserveLocalCommentChanges(CommentListIdentity targetListIdentity = null);
		IObservable<int> GetAndObserveReplyCount(string targetCommentId);
		Task<CommentData> GetComment(CancellationToken ct, string commentId);
		Task<CommentWithParentResponseData> GetCommentWithParent(CancellationToken ct, string commentId);
		Task<CommentWithRepliesResponseData> GetCommentWithReplies(CancellationToken ct, string commentId);
		Task<CommentData> PostReply(CancellationToken ct, string parentCommentId, string content);
		/// <summary>
		/// Counts come back in a dictionary keyed by string.
		/// </summary>
		Task<Dictionary<string, int>> GetInlineCommentCountByParagraph(CancellationToken ct, string partId);
		Task<PagedComments> GetPartComments(CancellationToken ct, string partId);
		Task<CommentData> PostPartComment(CancellationToken ct, string partId, string content);
		Task<PagedComments> GetInlineComments(CancellationToken ct, string partId, string paragraphId);
		/// <summary>
		/// Inline comments take a paragraph id plus an int start position and end position.
		/// </summary>
		Task<CommentData> PostInlineComment(CancellationToken ct, string partId, string paragraphId, string content, int startPosition, int endPosition);
		/// <summary>
		/// Pages are fetched from a URL rather than an id; isInReplyContext is passed through to
		/// the implementation.
		/// </summary>
		Task<PagedComments> GetCommentsFromPagingUrl(CancellationToken ct, string url, bool isInReplyContext);
		Task<DeleteCommentOperationResultData> DeleteComment(CancellationToken ct, CommentData commentToDelete);
	}
}
