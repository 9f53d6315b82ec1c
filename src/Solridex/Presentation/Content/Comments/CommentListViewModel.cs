/*
 * Shows a paged list of comments and keeps it in step with local comment changes. A replay-one
 * subject holds the latest fetched page. Each page load reads that page to decide whether to call
 * the initial source, follow its next-page URL, or return nothing, and the page's total feeds
 * TotalItemCount. Pushed local additions and removals are merged into the loaded items and rewrite
 * that page's total. When a push empties a non-empty list or fills an empty one, the push value
 * and paging state are reset and the items are force-refreshed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Collections.ObjectModel;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Observables;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions;
using velneNex.Umbrella.Web.Query.Cache;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using Solridex.Business.Extensions;
using Solridex.Presentation.Extensions;

namespace Solridex.Presentation.Content.Comments
{
	public class CommentListViewModel : ViewModelBase
	{
		public CommentListViewModel(
			Func<CancellationToken, Task<PagedComments>> commentsSource,
			CommentListIdentity listIdentity,
			int initialTotalCommentCount
		)
		{
			// Holds the most recently fetched page. GetPagedComments reads it to choose the next
			// fetch, and the push handlers overwrite it with adjusted totals. Being replay-one,
			// FirstAsync on it yields the current value at once.
			var latestCommentPage = new ReplayOneSubject<PagedComments>(Schedulers.Default)
				.DisposeWith(Subscriptions);

			latestCommentPage.OnNext(null); // disables the paging until the first paged Items comments are fetched

			// Fired only by RefreshComments. It force-refreshes Items and, through TakeUntil, ends
			// the current push stream.
			var refreshAvvmState = new Subject<Unit>()
				.DisposeWith(Subscriptions);

			// Paging is driven by the next-page URL stored in latestCommentPage, not by index. The
			// Execute delegate ignores pageIndex and pageSize, and each call fetches one whole
			// server page.
			this.Build(b => b.Properties(pb => pb
				.Attach(ListType, () => listIdentity.ListType)
				.Attach(
				    TotalItemCount,
				    () => ObserveTotalItemCount(latestCommentPage, initialTotalCommentCount)
				)
				.Attach(
				    CommentChangesPush, 
				    () => ViewModelBaseExtensions.BusinessServices(this).Comments.GetAndObserveLocalCommentChanges(listIdentity), 
				    
				    ib => ib.KeepSubscriptionAlive()
				)
				.AttachAvvmWithPaging<CommentViewModel>(Items.Name,

					avvmBuilder => avvmBuilder
						.ClearOnRemove()
						.NoCache()
						.RefreshCachePolicy(CachePolicy.ForceRefresh)
						.RefreshTrigger(
							() => refreshAvvmState,
							CachePolicy.ForceRefresh
						)
						.RefreshAfterNetworkLoss(),

					paginationBuilder => paginationBuilder
						.Execute(
							(ct, pageIndex, pageSize) => GetPagedComments(
								ct, commentsSource, latestCommentPage, listIdentity.ListType)
							)
						.PageSize(1)
						.WithPush(
							CommentChangesPush.Value
							.Trim()
							.DistinctUntilChanged()
							.SelectManyDisposePrevious((changes, ct) => GetCommentChangesToPush(
								ct, changes, listIdentity, latestCommentPage))
							.TakeUntil(refreshAvvmState), 
							(changes, items) => RefreshCommentsFromPush(
								changes, items, listIdentity, latestCommentPage, refreshAvvmState, CommentChangesPush.Value)
						)
				)));
		}

		private IDynamicProperty<IAsyncValueViewModel<CommentViewModel[]>> Items
		{
			get { return ViewModelExtensions.GetProperty<IAsyncValueViewModel<CommentViewModel[]>>(this, "Items"); }
		}
		
		/// <summary>
		/// Its Value is used both as the observable of local changes feeding the push pipeline and
		/// as the observer that RefreshComments writes a no-changes value into.
		/// </summary>
		private IDynamicProperty<LocalCommentsDataChangeInfo> CommentChangesPush
		{
			get { return ViewModelExtensions.GetProperty<LocalCommentsDataChangeInfo>(this, "CommentChangesPush"); }
		}

		private IDynamicProperty<int> TotalItemCount
		{
			get { return ViewModelExtensions.GetProperty<int>(this, "TotalItemCount"); }
		}

		private IDynamicProperty<CommentListType> ListType
		{
			get { return ViewModelExtensions.GetProperty<CommentListType>(this, "ListType"); }
		}

		private IObservable<int> ObserveTotalItemCount(
			IObservable<PagedComments> latestCommentPage,
			int initialTotalItemCount
		)
		{
			// Starts from the caller's count before any page arrives. Negatives are clamped, so -3
			// becomes 0, and repeats are dropped.
			return latestCommentPage.Trim().Select(page => page.TotalItemCount).StartWith(initialTotalItemCount)
				.Select(count => Math.Max(count, 0))
				.DistinctUntilChanged();
		}

		private async Task<IEnumerable<CommentViewModel>> GetPagedComments(
			CancellationToken ct,
			Func<CancellationToken, Task<PagedComments>> commentsSource,
			ISubject<PagedComments> lastObservedCommentPage,
			CommentListType currentListType
		)
		{
			bool isInReplyContext = currentListType == CommentListType.Replies;

			// The replayed value is the latest page, or null before the first fetch or after a
			// reset.
			PagedComments existingLastCommentPage = await lastObservedCommentPage.FirstAsync(ct);
			PagedComments firstPageResult;
			
			if (existingLastCommentPage == null)
			{
				firstPageResult = await commentsSource(ct);
			}
			else if (existingLastCommentPage.HasNextPageUrl)
			{
				firstPageResult = await ViewModelBaseExtensions.BusinessServices(this).Comments
					.GetCommentsFromPagingUrl(ct, existingLastCommentPage.NextPageUrl, isInReplyContext);
			}
			else
			{
				// The last page had no next URL, so the list is complete and nothing is appended.
				return new CommentViewModel[0];
			}
			
			// The published page carries the count already shown rather than the server's total.
			// Push handling adjusts that count, so a later page load does not undo it.
			int newTotalItemCount = await TotalItemCount;
			
			lastObservedCommentPage.OnNext(firstPageResult.WithUpdatedTotalItemCount(newTotalItemCount));

			CommentViewModel[] result = firstPageResult.Items
				.Select(c => this.CreateItemViewModelTracked(() => new CommentViewModel(c, isInReplyContext)))
				.ToArray();
			
			return result;
		}

		private async Task<CommentListChanges> GetCommentChangesToPush(
			CancellationToken ct,
			LocalCommentsDataChangeInfo changes,
			CommentListIdentity listIdentity,
			ISubject<PagedComments> observableLastCommentPage
		)
		{
			PagedComments localLatestCommentPage = await observableLastCommentPage.FirstAsync(ct);
			
			// An unchanged notification still carries the latest page, so the count update in
			// RefreshCommentsFromPush can use it.
			if (changes == null || changes.HasChanges == false)
			{
				return new CommentListChanges(localLatestCommentPage, null, null);
			}

			bool isInReplyContext = listIdentity.IsReplyList;
			CommentViewModel[] commentViewModels = CreateCommentsViewModels(changes, isInReplyContext);

			return new CommentListChanges(localLatestCommentPage, changes.Removed, commentViewModels);
		}

		private CommentViewModel[] CreateCommentsViewModels(
			LocalCommentsDataChangeInfo changes,
			bool isInReplyContext)
		{
			return changes.Added.Select(c => this.CreateItemViewModelTracked(() => 
				new CommentViewModel(c, isInReplyContext))).ToArray();
		}

		private void RefreshCommentsFromPush(CommentListChanges changes, ObservableCollection<object> itemsCollection, CommentListIdentity listIdentity,
			ISubject<PagedComments> lastCommentPage, Subject<Unit> refreshAvvmState, IObserver<LocalCommentsDataChangeInfo> commentChangesPush)
		{
			if (changes.Removed.Empty() && changes.Added.Empty())
			{
				return;
			}

			// Works on a snapshot of the current items. The collection is replaced once at the
			// end.
			var commentViewModels = itemsCollection.OfType<CommentViewModel>().ToList();
			int initialListCommentCount = commentViewModels.Count;
			bool isOriginalListEmpty = commentViewModels.Empty();

			commentViewModels = RemoveComments(changes, listIdentity, isOriginalListEmpty, commentViewModels);
			AddComments(changes, listIdentity, commentViewModels);
			
			// A reply list with nothing left gets a page with no next URL and no items, which
			// stops further paging.
			if (listIdentity.IsReplyList && commentViewModels.Empty())
			{
				lastCommentPage.OnNext(new PagedComments(null, new CommentData[0]));
			}
			else
			{
				UpdateCommentCount(changes, listIdentity, lastCommentPage, commentViewModels, initialListCommentCount);
			}

			itemsCollection.ReplaceWith(commentViewModels);
			
			bool isCurrentListEmpty = commentViewModels.Empty();

			// The emptiness of the list flipped, so the paging state no longer matches what is
			// shown and a full reload is started.
			if (isOriginalListEmpty != isCurrentListEmpty)
			{
				RefreshComments(listIdentity, refreshAvvmState, isCurrentListEmpty, commentChangesPush, lastCommentPage);
			}
		}

		private static void UpdateCommentCount(
			CommentListChanges changes,
			CommentListIdentity listIdentity,
			ISubject<PagedComments> lastCommentPage,
			List<CommentViewModel> commentViewModels,
			int initialListCommentCount
		)
		{
			// when we get a notification to load a new page its because there is new data
			// and the serverside paginator is behind (its looking for a new page that's not available on server)
			// We use the modified list's count - the original list's count to indicate the current count
			if (changes.LatestPagingInfo == null)
			{
				return;
			}

			// With more pages on the server, the total is the server total plus the net change in
			// loaded items. For example, 40 total with 10 loaded that become 12 gives 42.
			if (changes.LatestPagingInfo.HasNextPageUrl)
			{
				int newComments = commentViewModels.Count - initialListCommentCount;
				var totalCount = changes.LatestPagingInfo.TotalItemCount;
				var updatedPagingInfo = changes.LatestPagingInfo.WithUpdatedTotalItemCount(totalCount + newComments);
				lastCommentPage.OnNext(updatedPagingInfo);
			}
			else
			{
				// With all pages loaded, the loaded count is the total. In reply lists the item at
				// index 0 is not counted.
				int currentTotal = listIdentity.IsReplyList 
					? commentViewModels.Skip(1).Count() 
					: commentViewModels.Count;

				PagedComments updatedPagingInfo = changes.LatestPagingInfo
					.WithUpdatedTotalItemCount(currentTotal);
				lastCommentPage.OnNext(updatedPagingInfo);
			}
		}

		private static void AddComments(
			CommentListChanges changes,
			CommentListIdentity listIdentity,
			List<CommentViewModel> commentViewModels
		)
		{
			// A reply list emptied by RemoveComments stays empty, so added replies are not
			// inserted without their leading item.
			if (commentViewModels.Empty() && listIdentity.IsReplyList)
			{
				return;
			}

			// Skips added comments whose id, compared case-insensitively, is already in the list.
			// New ones go to the top, or after index 0 in reply lists.
			IEnumerable<CommentViewModel> newCommentsToAdd = changes.Added.Where(commentVmToAdd =>
				!commentViewModels.Any(cvm => cvm.Comment.CommentId.Equals(
				commentVmToAdd.Comment.CommentId,StringComparison.OrdinalIgnoreCase)));
			
			int index = listIdentity.IsReplyList ? 1 : 0;
			commentViewModels.InsertRange(index, newCommentsToAdd);
		}

		private static List<CommentViewModel> RemoveComments(
			CommentListChanges changes,
			CommentListIdentity listIdentity,
			bool isOriginalListEmpty,
			List<CommentViewModel> commentViewModels
		)
		{
			// An empty list has nothing to remove. Its emptiness is still compared later to detect
			// the flip.
			if (!isOriginalListEmpty)
			{
				string[] idsOfCommentsToRemove = changes.Removed;
				commentViewModels = commentViewModels.Where(cvm => 
					!idsOfCommentsToRemove.Contains(cvm.Comment.CommentId, StringComparer.OrdinalIgnoreCase))
					.ToList();

				// If no non-reply item remains in a reply list, the remaining replies are dropped
				// as well.
				if (listIdentity.IsReplyList && commentViewModels.All(vm => vm.Comment.IsReply))
				{
					commentViewModels.Clear();
				}
			}
			return commentViewModels;
		}

		private static void RefreshComments(
			CommentListIdentity listIdentity,
			Subject<Unit> refreshAvvmState,
			bool isCurrentListEmpty,
			IObserver<LocalCommentsDataChangeInfo> commentChangesPush,
			ISubject<PagedComments> lastCommentPage
		)
		{
			// Overwrites the last pushed change with one that names no added or removed comments
			// for this list type.
			commentChangesPush.OnNext(new LocalCommentsDataChangeInfo(null, null, listIdentity.ListType));
			
			// This nulls the page so the next load starts again from the initial source. An
			// emptied reply list instead keeps the page with no next URL published earlier, so it
			// does not reload.
			if (listIdentity.IsReplyList == false || isCurrentListEmpty == false)
			{
				lastCommentPage.OnNext(null); // disables loading paged items until first page of Items is called     
			}
			
			// Must come last. It triggers the forced refresh and ends the push stream subscribed
			// in the constructor.
			refreshAvvmState.OnNext(Unit.Default);
		}
	}
}
