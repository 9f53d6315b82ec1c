/*
 * Serves comment reads and writes by passing them to the repository provider, and keeps two pieces
 * of observable local state in step with what those calls return. Write methods first read a
 * session token from the settings service and send the request. They publish a local change only
 * when the result is non-null and reports success. Read methods refresh per-comment reply counts
 * from the comments they return. The reply-count dictionary and the change feed each sit in a
 * subject seeded in the constructor, are read back with FirstAsync and are republished after a
 * change, so subscribers to the two Observe methods see posts and deletions without refetching.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Observables;
using velneNex.Umbrella.Services.Contract.Settings;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using Solridex.Business.Extensions;
using Solridex.Business.Repositories;

namespace Solridex.Business.Services
{
    public class CommentsService : ICommentsService, IDisposable
    {
        readonly IRepositoryProvider _repositoryProvider;
        readonly ISettingsService<string> _settingsService;
        readonly CompositeDisposable _subscriptions = new CompositeDisposable();
        /// <summary>
        /// Feed of local additions and removals. It is seeded with an all-null change so it holds a
        /// value from the start, and GetAndObserveLocalCommentChanges skips that value.
        /// </summary>
        readonly ReplayOneSubject<LocalCommentsDataChangeInfo> _commentChangeInfo;
        /// <summary>
        /// Reply count per top-level comment id, built from fetched comments and adjusted by local
        /// posts and deletions. The same dictionary instance is changed in place and pushed again
        /// on each change.
        /// </summary>
        readonly ReplayOneSubject<Dictionary<string, int>> _commentIdToLocalReplyCount;

        public CommentsService(IRepositoryProvider repositoryProvider, ISettingsService<string> settingsService)
        {
            _repositoryProvider = repositoryProvider.Validation().NotNull("repositoryProvider");
            _settingsService = settingsService.Validation().NotNull("settingsService");

            // Both subjects are added to _subscriptions, so Dispose tears them down.
            _commentChangeInfo = new ReplayOneSubject<LocalCommentsDataChangeInfo>(Schedulers.Default).DisposeWith(_subscriptions);
            _commentChangeInfo.OnNext(new LocalCommentsDataChangeInfo(null, null, null));

            _commentIdToLocalReplyCount = new ReplayOneSubject<Dictionary<string, int>>(Schedulers.Default).DisposeWith(_subscriptions);
            _commentIdToLocalReplyCount.OnNext(new Dictionary<string, int>());
        }

        public IObservable<LocalCommentsDataChangeInfo> GetAndObserveLocalCommentChanges(CommentListIdentity listIdentity = null)
        {
            // Skip(1) drops the first value each subscriber receives, so callers see only changes
            // that arrive after they subscribe, not the held one. A null listIdentity lets every
            // change through.
            return _commentChangeInfo.Skip(1).Where(change => listIdentity == null || change.HasChangesForList(listIdentity));
        }

        public IObservable<int> GetAndObserveReplyCount(string targetCommentId)
        {
            // Ids without an entry read as 0. A value is emitted on every republish of the
            // dictionary, even when the change concerned another comment, so equal values can
            // repeat.
            return _commentIdToLocalReplyCount.Select(mappings => mappings.GetValueOrDefault(targetCommentId, 0));
        }

        public async Task<CommentData> GetComment(CancellationToken ct, string commentId)
        {
            return await _repositoryProvider.GetComment(ct, commentId);
        }

        public async Task<CommentWithParentResponseData> GetCommentWithParent(CancellationToken ct, string commentId)
        {
            return await _repositoryProvider.GetParentComment(ct, commentId);
        }

        public async Task<CommentWithRepliesResponseData> GetCommentWithReplies(CancellationToken ct, string commentId)
        {
            return await _repositoryProvider.GetCommentWithReplies(ct, commentId);
        }

        public async Task<CommentData> PostReply(CancellationToken ct, string parentCommentId, string content)
        {
            // The token is read before the request. Local state is touched only when the server
            // reports success, and a failed result is still returned to the caller.
            var sessionToken = await _settingsService.GetSessionToken(ct);

            var result = await _repositoryProvider.PostReply(ct, parentCommentId, content, sessionToken);

            if (result != null && result.IsSuccess)
            {
                await LocalAdd(ct, CommentListType.Replies, result);
            }

            return result;
        }

        public async Task<Dictionary<string, int>> GetInlineCommentCountByParagraph(CancellationToken ct, string partId)
        {
            var paragraphs = await _repositoryProvider.GetCommentCount(ct, partId);
            // A null response gives null rather than an empty dictionary, and repeated paragraph
            // ids would make ToDictionary throw.
            var mappings = paragraphs.IsNull() ? null : paragraphs.Paragraphs.Safe().ToDictionary(p => p.Id, p => p.CommentCount);
            return mappings;
        }

        public async Task<PagedComments> GetPartComments(CancellationToken ct, string partId)
        {
            var response = await _repositoryProvider.GetEndOfPartComments(ct, partId);
            // Overwrites the reply counts of the page's top-level comments with the server's
            // NumReplies before the page is returned.
            await LocalUpdate(ct, response.Comments);
            return response.ToPagedComments();
        }

        public async Task<CommentData> PostPartComment(CancellationToken ct, string partId, string content)
        {
            var sessionToken = await _settingsService.GetSessionToken(ct);

            var result = await _repositoryProvider.PostEndOfPartComment(ct, partId, content, sessionToken);

            if (result != null && result.IsSuccess)
            {
                await LocalAdd(ct, CommentListType.EndOfPart, result);
            }

            return result;
        }

        public async Task<PagedComments> GetInlineComments(CancellationToken ct, string partId, string paragraphId)
        {
            var response = await _repositoryProvider.GetInlineCommentsForParagraph(ct, partId, paragraphId);

            await LocalUpdate(ct, response.Comments);

            return response.ToPagedComments();
        }

        public async Task<CommentData> PostInlineComment(CancellationToken ct, string partId, string paragraphId, string content, int startPosition, int endPosition)
        {
            var sessionToken = await _settingsService.GetSessionToken(ct);

            var result = await _repositoryProvider.PostInlineCommentForParagraph(ct, partId, paragraphId, content, startPosition, endPosition, sessionToken);

            if (result != null && result.IsSuccess)
            {
                await LocalAdd(ct, CommentListType.Inline, result);
            }

            return result;
        }

        public async Task<PagedComments> GetCommentsFromPagingUrl(CancellationToken ct, string url, bool isInReplyContext)
        {
            // In reply context the page is fetched as a comment with its replies, and the response
            // itself goes to LocalUpdate rather than a Comments list.
            if (isInReplyContext)
            {
                var response = await _repositoryProvider.GetCommentWithRepliesFromUrl(ct, url);
                await LocalUpdate(ct, response);
                return response.ToPagedComments();
            }
            else
            {
                var response = await _repositoryProvider.GetCommentsFromUrl(ct, url);
                await LocalUpdate(ct, response.Comments);
                return response.ToPagedComments();
            }
        }

        public async Task<DeleteCommentOperationResultData> DeleteComment(CancellationToken ct, CommentData commentToDelete)
        {
            var sessionToken = await _settingsService.GetSessionToken(ct);
            // A null commentToDelete throws here, before any request is sent.
            string commentId = commentToDelete.CommentId;

            var result = await _repositoryProvider.DeleteComment(ct, commentId, sessionToken);

            if (result != null && result.IsSuccess)
            {
                await LocalRemove(ct, commentToDelete);
            }

            return result;
        }

        /// <summary>
        /// A reply lowers its parent's count by one. Removing a top-level comment drops its entry,
        /// so GetAndObserveReplyCount then reports 0 for it.
        /// </summary>
        async Task LocalRemove(CancellationToken ct, CommentData commentToDelete)
        {
            if (commentToDelete.IsReply)
            {
                await DecrementLocalReplyCountForComment(ct, commentToDelete.ParentId);
            }
            else
            {
                //When a top level comment is removed, we need to remove the reply count.
                //Note that we do not decrement the inline comment count when a reply is removed, since inline comments are bound to top level comments.
                await RemoveLocalReplyCountForComment(ct, commentToDelete.CommentId);
            }
            // Published after the count update has completed. Only the removed id is set; the
            // added comments are none and the list type stays null.
            _commentChangeInfo.OnNext(new LocalCommentsDataChangeInfo(null, new[] { commentToDelete.CommentId }, null));
        }

        /// <summary>
        /// Each added comment raises its parent's count by one, and comments whose ParentId fails
        /// HasValue change no count. For example, a reply to a comment counted at 3 moves that
        /// count to 4, and then one change naming targetList is published.
        /// </summary>
        async Task LocalAdd(CancellationToken ct, CommentListType targetList, params CommentData[] commentsToAdd)
        {
            foreach (var comment in commentsToAdd)
            {
                await IncrementLocalReplyCountForComment(ct, comment.ParentId);
            }

            _commentChangeInfo.OnNext(new LocalCommentsDataChangeInfo(commentsToAdd, null, targetList));
        }

        /// <summary>
        /// Only sets counts and publishes nothing to the change feed, though reply-count
        /// subscribers still get the republished dictionary.
        /// </summary>
        async Task LocalUpdate(CancellationToken ct, params CommentData[] commentsToUpdateLocally)
        {
            foreach (var comment in commentsToUpdateLocally)
            {
                //We do not add cascade the reply counts if a comment has parent comments (i.e. if levels of nesting exist).
                if (!comment.IsReply) await SetLocalReplyCountForComment(ct, comment.CommentId, comment.NumReplies);
            }
        }

        /// <summary>
        /// Reads the current dictionary and applies updateCount to the stored value, which counts
        /// as 0 when absent. It republishes only when the value changes. For example, setting a
        /// missing id to 0 gives 0, which equals the start, so nothing is pushed; incrementing it
        /// gives 1, which is stored and pushed.
        /// </summary>
        async Task UpdateLocalReplyCountForComment(CancellationToken ct, string commentId, Func<int, int> updateCount)
        {
            if (commentId.HasValue())
            {
                var counts = await _commentIdToLocalReplyCount.FirstAsync(ct);
                var currentCountValue = counts.FindOrCreate(commentId, () => 0);
                int updatedCountValue = updateCount(currentCountValue);
                if (updatedCountValue != currentCountValue)
                {
                    counts[commentId] = updatedCountValue;
                    _commentIdToLocalReplyCount.OnNext(counts);
                }
            }
        }

        async Task RemoveLocalReplyCountForComment(CancellationToken ct, string commentId)
        {
            if (commentId.HasValue())
            {
                var counts = await _commentIdToLocalReplyCount.FirstAsync(ct);
                // Publishes only if an entry existed, since Dictionary.Remove returns false
                // otherwise.
                if (counts.Remove(commentId))
                {
                    _commentIdToLocalReplyCount.OnNext(counts);
                }
            }
        }

        Task DecrementLocalReplyCountForComment(CancellationToken ct, string commentId)
        {
            // The lambda returns the count minus one, so an absent id starts at 0 and becomes -1.
            return UpdateLocalReplyCountForComment(ct, commentId, currentCount => currentCount -= 1);
        }

        Task IncrementLocalReplyCountForComment(CancellationToken ct, string commentId)
        {
            // Returns the count plus one; this is how LocalAdd raises a parent's count.
            return UpdateLocalReplyCountForComment(ct, commentId, currentCount => currentCount += 1);
        }

        Task SetLocalReplyCountForComment(CancellationToken ct, string commentId, int updatedCount)
        {
            // Ignores the current value and returns updatedCount, so a republish happens only when
            // updatedCount differs from what is stored.
            return UpdateLocalReplyCountForComment(ct, commentId, currentCount => updatedCount);
        }

        /// <summary>
        /// Disposes the two subjects registered in the constructor.
        /// </summary>
        public void Dispose() => _subscriptions.Dispose();
    }
}
