using velneNex.Umbrella.Presentation.Light.Extensions.AVVM.Grouping;
using velneNex.Umbrella.Presentation.Light.Extensions.AVVM.Paging;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using SysReactive = System.Reactive;
using SysReactiveSubjects = System.Reactive.Subjects;
using SysReactiveConcurrency = System.Reactive.Concurrency;
using SysReactiveLinq = System.Reactive.Linq;
using System.Threading;
#if !W8
using System.Threading.Tasks;
#endif
using System.Collections.ObjectModel;

namespace velneNex.Umbrella.Presentation.Light.Extensions
{
	/// <summary>
	/// A builder for paged collections
	/// </summary>
	public interface IAsyncPagedCollectionBuilder<TSource, TItem, TResult>
		where TSource : class
	{
		/// <summary>
		/// Specifies the command to be execute by selecting the underlying page selector
		/// </summary>
		IAsyncPagedCollectionBuilder<TSource, TItem, TResult> SelectCommand(ICommand command);

		/// <summary>
		/// Specifies the inial index to be selected in the paging controller
		/// </summary>
		IAsyncPagedCollectionBuilder<TSource, TItem, TResult> SelectedIndex(int index);

		/// <summary>
		/// Specifies the start page
		/// </summary>
		IAsyncPagedCollectionBuilder<TSource, TItem, TResult> StartPage(int startPage);

		/// <summary>
		/// Specifies the size of each page
		/// </summary>
		IAsyncPagedCollectionBuilder<TSource, TItem, TResult> PageSize(int pageSize);

		/// <summary>
		/// Specifies the maximum number of item displayed
		/// </summary>
		IAsyncPagedCollectionBuilder<TSource, TItem, TResult> Take(int maxItems);

		/// <summary>
		/// Specifies the comparer of items used when appending a new page.
		/// </summary>
		IAsyncPagedCollectionBuilder<TSource, TItem, TResult> Comparer(
			IComparer<TItem> comparer);

		/// <summary>
		/// Executes the paging request via an asynchronous handler.
		/// </summary>
		/// <param name="func">The handling func</param>
		IAsyncPagedCollectionBuilder<TSource, TItem, TResult> Execute(
			Func<int, int, IAsyncValue<System.Collections.Generic.IEnumerable<TItem>>> func);

		/// <summary>
		/// Executes the paging request via an asynchronous handler.
		/// </summary>
		/// <param name="func">The handling func</param>
		IAsyncPagedCollectionBuilder<TSource, TItem, TResult> Execute(
			Func<CancellationToken, int, int, Task<System.Collections.Generic.IEnumerable<TItem>>> func);

		/// <summary>
		/// Artificially slow down an incoming request or response from the server
		/// </summary>
		IAsyncPagedCollectionBuilder<TSource, TItem, TResult> InsertDelay(TimeSpan delay);

		/// <summary>
		/// Since <see cref="IAsyncPagedCollectionBuilder{TSource,TItem,TResult}.IsGrouped()"/> is called,
		/// this method is used to specify the number of first items which must be consummed.
		/// </summary>
		IAsyncPagedCollectionBuilder<TSource, TItem, TResult> InsertGroupCount(
			int count);

		/// <summary>
		/// Method called after the construction of the ordinary <see cref="IAsyncPagingCollectionView" />
		/// </summary>
		IAsyncPagedCollectionBuilder<TSource, TItem, TResult> Decorator(
			Func<IAsyncPagingCollectionView<TItem>, IAsyncPagingCollectionView<TItem>> decorator);

		/// <summary>
		/// When true, the selection is cleared
		/// as soon as the command is triggered.
		/// </summary>
		IAsyncPagedCollectionBuilder<TSource, TItem, TResult> AutoUnselect(
			bool value);

		/// <summary>
		/// When false, the inner collection
		/// is cleared when the command is triggered.
		/// </summary>
		IAsyncPagedCollectionBuilder<TSource, TItem, TResult> KeepCollectionOnRefresh(
			bool value);

		/// <summary>
		/// Specifies the loading more viewmodel.
		/// </summary>
		IAsyncPagedCollectionBuilder<TSource, TItem, TResult> LoadingMoreViewModel(
			Func<ViewModelBase> loadingMoreItemViewModel);

		/// <summary>
		/// States that the result of the async query must be considered
		/// as an <see cref="IEnumerable"/> of groups
		/// </summary>
		/// <param name="itemsPath">Describes the path to the property containing items of each group</param>
		IAsyncPagedCollectionBuilder<IEnumerable<TItem>, TItem, TResult> IsGrouped(
			string itemsPath);

		/// <summary>
		/// States that the result of the async query must be considered
		/// as an <see cref="IEnumerable"/> of groups
		/// </summary>
		IAsyncPagedCollectionBuilder<IEnumerable<TItem>, TItem, TResult> IsGrouped();

		/// <summary>
		/// Specifies how items must be grouped in an intermediate <see cref="ICollectionGroupingInfo{TGroup,TKey,TItem}"/>
		/// </summary>
		IAsyncPagedCollectionBuilder<IEnumerable<TItem>, TItem, TResult> GroupBy<
			TGroupKey>(Func<TItem, TGroupKey> groupSelector,
			IEqualityComparer<TGroupKey> keyComparer = null);

		/// <summary>
		/// Specifies what grouping info must be used to regroup items contained in groups
		/// </summary>
		IAsyncPagedCollectionBuilder<IEnumerable<TItem>, TItem, TResult> Grouping<TGroup, TKey>(
			Func<ICollectionGroupingBuilder<TGroup, TKey, TItem>,
				ICollectionGroupingBuilder<TGroup, TKey, TItem>> groupBuilder
			) where TGroup : class;

		/// <summary>
		/// See <see cref="AsyncPagedCollectionViewModel&lt;TSource, TItem, TResult&gt;.GlobalExecutionNotification"/>
		/// </summary>
		IAsyncPagedCollectionBuilder<IEnumerable<TItem>, TItem, TResult> GlobalExecutionNotification(
			bool enabled);

		/// <summary>
		/// Replaces any <see cref="IEqualityComparer&lt;T&gt;"/> by another instance, if they are found in the inner state
		/// </summary>
		/// <param name="similarsComparer">If not <see langword="null"/>, this comparer is equal to everything else</param>
		/// <param name="duplicatesComparer">If not <see langword="null"/>, this comparer is equal only to itself</param>
		IAsyncPagedCollectionBuilder<IEnumerable<TItem>, TItem, TResult>
			ReplaceDuplicates(IEqualityComparer<object> duplicatesComparer = null,
				IEqualityComparer<object> similarsComparer = null);

		/// <summary>
		/// Registers a push source which updates the loaded items.
		/// </summary>
		IAsyncPagedCollectionBuilder<IEnumerable<TItem>, TItem, TResult> WithPush<TObservable>(
			IObservable<TObservable> asyncSource,
			Action<TObservable, ObservableCollection<Object>> updateAction);
	}
}
