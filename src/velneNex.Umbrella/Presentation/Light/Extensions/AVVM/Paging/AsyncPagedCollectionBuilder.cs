/*
 * Fluent builder that gathers paging options, a page-fetch function, decorators and optional
 * grouping into fields, then turns them into a paging collection view. Each setter stores one
 * value and returns the same builder so calls can be chained. Build runs the delegate in
 * _internalBuild, which is the flat DefaultInternalBuild unless GroupBy or Grouping swapped in a
 * grouped build. Both builds register the new view in the owner's Subscriptions and wrap it in the
 * decorators. Execute has to be called before the view asks for a page, because the fetch lambda
 * reads _source only when it is invoked.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light.Extensions.AVVM.Grouping;

namespace velneNex.Umbrella.Presentation.Light.Extensions.AVVM.Paging
{
	internal class AsyncPagedCollectionBuilder<TSource, TResult> : IAsyncPagedCollectionBuilder<IEnumerable<TSource>, TSource, TResult> where TSource : class
	{
		private ICommand _selectCommand;
		private int? _selectedIndex;
		/// <summary>
		/// Default page size, also used as the divisor when a selected index is turned into a start
		/// page.
		/// </summary>
		private int _pageSize = 10;
		/// <summary>
		/// Ignored when SelectedIndex was set, because both builds overwrite it from the selected
		/// index.
		/// </summary>
		private int _startPage;
		private int? _take;
		private TimeSpan? _insertDelay;
		private bool _globalExecutionNotification = true;
		private int _insertGroupCount = 100;

		private IAsyncValueViewModelBuilder<IEnumerable<TSource>, TResult> _parentBuilder;
		private readonly Action<IAsyncPagingCollectionView> _onCollectionCreated;

		[SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields", Justification = "Maybe...")]
		private IComparer<TSource> _comparer = Comparer<TSource>.Default;

		/// <summary>
		/// Receives a page number and a page size and returns the async result for that page; set
		/// by either Execute overload.
		/// </summary>
		private Func<int, int, IAsyncValue<IEnumerable<TSource>>> _source;

		/// <summary>
		/// Applied in the order they were added, so the first decorator wraps the raw view and the
		/// last one is outermost.
		/// </summary>
		private IList<Func<IAsyncPagingCollectionView<TSource>, IAsyncPagingCollectionView<TSource>>> _decorators = new List<Func<IAsyncPagingCollectionView<TSource>, IAsyncPagingCollectionView<TSource>>>();
		private bool _autoUnselect = true;
		private bool _keepCollection;
		/// <summary>
		/// Cached result of the last build, reused only while _keepCollection is true.
		/// </summary>
		private IAsyncPagingCollectionView<TSource> _buildedCollection;
		private string _groupItemsPath;

		/// <summary>
		/// Starts as DefaultInternalBuild; GroupBy and Grouping replace it, and whichever of them
		/// is called last decides the build.
		/// </summary>
		private Func<IAsyncPagingCollectionView<TSource>> _internalBuild;
		private Func<ViewModelBase> _loadingMoreViewModelSelector;
		private IEqualityComparer<object> _duplicatesComparer;
		private IEqualityComparer<object> _similarComparer;
		private List<IPushCollectionUpdater> _updaters;

		public AsyncPagedCollectionBuilder(IAsyncValueViewModelBuilder<IEnumerable<TSource>, TResult> parentBuilder, Action<IAsyncPagingCollectionView> onCollectionCreated)
		{
			_parentBuilder = parentBuilder;
			_onCollectionCreated = onCollectionCreated;
			_internalBuild = DefaultInternalBuild;
		}

		public IAsyncPagingCollectionView<TSource> Build()
		{
			// With KeepCollectionOnRefresh(true), only the first Build creates a view and later
			// calls return that same instance; otherwise every call creates and registers a new
			// view.
			if (!_keepCollection || _buildedCollection == null)
			{
				_buildedCollection = _internalBuild();

				// The creation callback fires only when a new view is built, never when the cached
				// one is returned.
				if (_globalExecutionNotification)
				{
					_onCollectionCreated(_buildedCollection);
				}
			}

			return _buildedCollection;
		}

		private IAsyncPagingCollectionView<TSource> DefaultInternalBuild()
		{
			if (_selectedIndex.HasValue)
			{
				// Derives the page holding the selected item, e.g. index 25 with page size 10
				// gives floor(2.5) = 2, so loading starts at page 2.
				_startPage = (int) Math.Floor(_selectedIndex.Value/(double) _pageSize);
			}

			var source = new AsyncPagingCollectionView<TSource>(
				_parentBuilder.Owner.ServiceLocator,
				_parentBuilder.Owner.ServiceLocator.GetInstance<ISchedulers>().Dispatcher,
				(page, pageSize) => _source(page, pageSize).AsAsyncValue(),
				_selectCommand,
				_autoUnselect,
				_selectedIndex,
				_startPage,
				_pageSize,
				_take,
				_insertDelay,
				_insertGroupCount,
				_keepCollection,
				_groupItemsPath,
				_loadingMoreViewModelSelector,
				_duplicatesComparer,
				_similarComparer,
				_updaters,
				true);

			// Registered with the owner before decoration, so the undecorated view is the one
			// added to Subscriptions.
			_parentBuilder.Owner.Subscriptions.Add(source);

			// With decorators [a, b] this returns b(a(source)); with none it returns the view
			// itself.
			return _decorators.Aggregate((IAsyncPagingCollectionView<TSource>) source, (c, decorator) => decorator(c));
		}

		private IAsyncPagingCollectionView<TSource> GroupedInternalBuild<TGroup, TKey>(ICollectionGroupingBuilder<TGroup, TKey, TSource> groupingBuilder) where TGroup : class
		{
			if (_selectedIndex.HasValue)
			{
				_startPage = (int)Math.Floor(_selectedIndex.Value / (double)_pageSize);
			}

			// The check only throws while a debugger is attached; the grouped view's constructor
			// is not given a start page, so it does not use _startPage.
			if (_startPage > 0 && Debugger.IsAttached)
			{
				throw new InvalidOperationException("Cannot start from another page than 0 with grouped collections");
			}

			// ReplaceDuplicates always leaves a non-null comparer, so any call to it makes the
			// grouped build throw.
			if (_duplicatesComparer != null)
			{
				throw new NotSupportedException("ReplaceDuplicates() not supported in grouped paging.");
			}

			// Checks both for null and for an empty list, since _updaters is only created by
			// WithPush.
			if (_updaters != null && _updaters.Any())
			{
				throw new NotSupportedException("WithPush() not supported in grouped paging.");
			}

			var source = new GroupedAsyncPagingCollectionView<TGroup, TKey, TSource>(
				_parentBuilder.Owner.ServiceLocator,
				_parentBuilder.Owner.ServiceLocator.GetInstance<ISchedulers>().Dispatcher,
				(page, pageSize) => _source(page, pageSize).AsAsyncValue(),
				_selectCommand,
				_autoUnselect,
				_selectedIndex,
				_pageSize,
			    _take,
			    _insertDelay,
			    _insertGroupCount,
			    _keepCollection,
				groupingBuilder.Build(),
			    true);

			_parentBuilder.Owner.Subscriptions.Add(source);

			return _decorators.Aggregate((IAsyncPagingCollectionView<TSource>)source, (c, decorator) => decorator(c));
		}

		#region IAsyncPagedCollectionBuilderForTResult implementation
		#region SourceCommand
		public IAsyncPagedCollectionBuilder<IEnumerable<TSource>, TSource, TResult> SelectCommand(ICommand command)
		{
			_selectCommand = command;
			return this;
		}

		public IAsyncPagedCollectionBuilder<IEnumerable<TSource>, TSource, TResult> SelectedIndex(int index)
		{
			_selectedIndex = index;
			return this;
		}
		#endregion
		#region Pagination
		public IAsyncPagedCollectionBuilder<IEnumerable<TSource>, TSource, TResult> StartPage(int startPage)
		{
			_startPage = startPage;
			return this;
		}

		public IAsyncPagedCollectionBuilder<IEnumerable<TSource>, TSource, TResult> PageSize(int pageSize)
		{
			_pageSize = pageSize;
			return this;
		}
		#endregion
		public IAsyncPagedCollectionBuilder<IEnumerable<TSource>, TSource, TResult> InsertDelay(TimeSpan delay)
		{
			_insertDelay = delay;
			return this;
		}
		public IAsyncPagedCollectionBuilder<IEnumerable<TSource>, TSource, TResult> InsertGroupCount(int count)
		{
			_insertGroupCount = count;
			return this;
		}
		public IAsyncPagedCollectionBuilder<IEnumerable<TSource>, TSource, TResult> Take(int take)
		{
			_take = take;
			return this;
		}
		#region Comparer
		public IAsyncPagedCollectionBuilder<IEnumerable<TSource>, TSource, TResult> Comparer(IComparer<TSource> comparer)
		{
			_comparer = comparer;
			return this;
		}
		#endregion

		#region Fetch

		public IAsyncPagedCollectionBuilder<IEnumerable<TSource>, TSource, TResult> Execute(Func<int, int, IAsyncValue<IEnumerable<TSource>>> func)
		{
			_source = func;
			return this;
		}

		public IAsyncPagedCollectionBuilder<IEnumerable<TSource>, TSource, TResult> Execute(Func<CancellationToken, int, int, Task<IEnumerable<TSource>>> func)
		{
			// Adapts a task-based fetch to the IAsyncValue shape; the token AsyncValue.FromTask
			// supplies is forwarded as the first argument, followed by the page number and page
			// size.
			_source = (pageNumber, pageSize) => AsyncValue.FromTask(ct => func(ct, pageNumber, pageSize));
			return this;
		}


		#endregion
		public IAsyncPagedCollectionBuilder<IEnumerable<TSource>, TSource, TResult> Decorator(Func<IAsyncPagingCollectionView<TSource>, IAsyncPagingCollectionView<TSource>> decorator)
		{
			_decorators.Add(decorator);
			return this;
		}

		public IAsyncPagedCollectionBuilder<IEnumerable<TSource>, TSource, TResult> AutoUnselect(bool value)
		{
			_autoUnselect = value;
			return this;
		}

		public IAsyncPagedCollectionBuilder<IEnumerable<TSource>, TSource, TResult> KeepCollectionOnRefresh(bool value = true)
		{
			_keepCollection = value;
			return this;
		}

		public IAsyncPagedCollectionBuilder<IEnumerable<TSource>, TSource, TResult> LoadingMoreViewModel(Func<ViewModelBase> selector)
		{
			_loadingMoreViewModelSelector = selector;

			return this;
		}

		public IAsyncPagedCollectionBuilder<IEnumerable<TSource>, TSource, TResult> IsGrouped(string itemsPath)
		{
			_groupItemsPath = itemsPath;
			return this;
		}

		public IAsyncPagedCollectionBuilder<IEnumerable<TSource>, TSource, TResult> IsGrouped()
		{
			// Only the flat DefaultInternalBuild passes _groupItemsPath to its view; grouped
			// builds take their items path from the grouping builder instead.
			_groupItemsPath = string.Empty;
			return this;
		}

		public IAsyncPagedCollectionBuilder<IEnumerable<TSource>, TSource, TResult> ReplaceDuplicates(IEqualityComparer<object> duplicatesComparer = null, IEqualityComparer<object> similarsComparer = null)
		{
			// When no comparer is given, items count as duplicates under default object equality;
			// the similar comparer stays null unless one is passed.
			_duplicatesComparer = duplicatesComparer ?? EqualityComparer<object>.Default;
			_similarComparer = similarsComparer;
			return this;
		}

		public IAsyncPagedCollectionBuilder<IEnumerable<TSource>, TSource, TResult> WithPush<TObservable>(IObservable<TObservable> asyncSource, Action<TObservable, ObservableCollection<object>> updateAction)
		{
			// Created lazily with room for two updaters, so _updaters stays null, and the view
			// receives null, unless WithPush is called; each call appends another updater.
			_updaters = _updaters ?? new List<IPushCollectionUpdater>(2);
			_updaters.Add(new PushCollectionUpdater<TObservable> {Source = asyncSource, Operation = updateAction});
			return this;
		}

		public IAsyncPagedCollectionBuilder<IEnumerable<TSource>, TSource, TResult> GroupBy<TGroupKey>(
			Func<TSource, TGroupKey> groupSelector,
			IEqualityComparer<TGroupKey> keyComparer = null)
		{
			// Creates one BindableGroup per distinct key, holding its items in an
			// ObservableCollection; ItemsPath "Items" names the group member that
			// GroupItemsSelector reads.
			var groupingBuilder = new CollectionGroupingBuilder<BindableGroup<TGroupKey, TSource>, TGroupKey, TSource>
			{
				GroupFactory = key => new BindableGroup<TGroupKey, TSource>(key, new ObservableCollection<TSource>()),
				ItemKeySelector = groupSelector,
				GroupKeySelector = group => group.Key,
				GroupItemsSelector = group => group.Items,
				ItemsPath = "Items",
				KeyComparer = keyComparer,
			};

			// The grouping builder is made once here and captured, so every later Build calls
			// Build on that same instance.
			_internalBuild = () => GroupedInternalBuild(groupingBuilder);
			return this;
		}

		public IAsyncPagedCollectionBuilder<IEnumerable<TSource>, TSource, TResult> Grouping<TGroup, TKey>(
			Func<ICollectionGroupingBuilder<TGroup, TKey, TSource>, ICollectionGroupingBuilder<TGroup, TKey, TSource>> groupBuilder)
			where TGroup : class
		{
			// Unlike GroupBy, the caller's configuration runs on a fresh CollectionGroupingBuilder
			// each time Build creates a view.
			_internalBuild = () => GroupedInternalBuild(
				groupBuilder(new CollectionGroupingBuilder<TGroup, TKey, TSource>()));

			return this;
		}

		public IAsyncPagedCollectionBuilder<IEnumerable<TSource>, TSource, TResult> GroupFactory<TGroup>(Func<TSource, TGroup> groupSelector)
		{
			_groupItemsPath = string.Empty;
			return this;
		}

		public IAsyncPagedCollectionBuilder<IEnumerable<TSource>, TSource, TResult> GlobalExecutionNotification(bool enabled)
		{
			// When disabled, Build still creates the view but skips the creation callback given to
			// the constructor.
			_globalExecutionNotification = enabled;
			return this;
		}

		public IAsyncPagedCollectionBuilder<IEnumerable<TSource>, TSource, TResult> GlobalExecutionNotification<TGroup, TKey>(bool enabled)
			where TGroup : class
		{
			_globalExecutionNotification = enabled;
			return this;
		}
		#endregion
	}
}
