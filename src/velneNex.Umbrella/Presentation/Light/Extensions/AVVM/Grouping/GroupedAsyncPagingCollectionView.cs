/*
 * A paging view that fetches flat pages of TValue, groups each page by key, and merges those
 * groups into the groups already shown. As a result, one page can extend a group that an earlier
 * page began. The view is also enumerable as a flat sequence of TValue, listed group by group. The
 * base view works only with groups; the item source is adapted through ToGroup before the base
 * receives it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using CommonServiceLocator;
using velneNex.Umbrella.Extensions;
using System.Reactive.Concurrency;
using velneNex.Umbrella.Presentation.Light.Extensions.AVVM.Paging;

namespace velneNex.Umbrella.Presentation.Light.Extensions.AVVM.Grouping {
  public class GroupedAsyncPagingCollectionView<TGroup, TKey, TValue> : AsyncPagingCollectionView<TGroup>, IAsyncPagingCollectionView<TValue>, IEnumerable<TValue>
  where TGroup : class {
    private readonly ICollectionGroupingInfo<TGroup, TKey, TValue> _collectionGroupingInfo;
    private int? _initMaxItems;
    private int _pageSize = 10;
    // this param registerEvents is weird, but is needed because some child classes override Func<int, int, IAsyncValue<IEnumerable<TGroup>>> _source, 
    // but RegisterEvents uses this property hat is not yet instanciated becausr of inheritance instanciation order. Therefore we call RegisterEvents on base constructor
    // and avoid event registration during base constructor with registerEvents parameter
    public GroupedAsyncPagingCollectionView(IServiceLocator serviceLocator, IScheduler dispatcherScheduler, GroupAsyncPagingFunc source, ICommand command, bool autoUnselectEnabled, int? selectedIndex, int pageSize, int? maxItems, TimeSpan? insertItemDelay, int insertGroupCount, bool tryToNotReset, ICollectionGroupingInfo<TGroup, TKey, TValue> collectionGroupingInfo, bool registerEvents = true)
      : base(serviceLocator, dispatcherScheduler, (p, s) => source(p, s).Select(items => ToGroup(collectionGroupingInfo, items)),
      command, autoUnselectEnabled, selectedIndex, 0, pageSize, maxItems, insertItemDelay, insertGroupCount, tryToNotReset, collectionGroupingInfo.ItemsPath, registerEvents: false
    ) {
      _collectionGroupingInfo = collectionGroupingInfo;
      // Used by OnInitialAsyncValue to detect the last page. _initMaxItems restores the caller's
      // cap when the first load fills a whole page.
      _pageSize = pageSize; _initMaxItems = maxItems;
      if (registerEvents) RegisterEvents(dispatcherScheduler);
    }

    /// <summary>
    /// GroupBy keeps keys in the order they first appear. For example, items a1, b1, a2 with keys
    /// A, B, A become A[a1, a2] and B[b1]. GroupBy here uses the default TKey comparer, while
    /// AddItems matches groups with KeyComparer.
    /// </summary>
    private static IEnumerable<TGroup> ToGroup(ICollectionGroupingInfo<TGroup, TKey, TValue> groupingInfo, IEnumerable<TValue> items) {
      return items
        .GroupBy(groupingInfo.GetKey, item => item)
        .Select(g => {
          var group = groupingInfo.CreateGroup(g.Key);
          groupingInfo.GetItems(group).AddRange(g);
          return group;
        })
        .ToArray();
    }

    /// <summary>
    /// For each incoming group, a linear scan looks for an existing group whose key is equal under
    /// KeyComparer. If none is found, a fresh group is created and appended. Only the items are
    /// copied, never the incoming group object. For example, existing A[a1, a2] plus a page with
    /// A[a3] and B[b1] gives A[a1, a2, a3] and then a new B[b1].
    /// </summary>
    protected override void AddItems(TGroup[] items) {
      foreach (var newGroup in items) {
        var key = _collectionGroupingInfo.GetKey(newGroup);
        var group = _collection.FirstOrDefault(g => _collectionGroupingInfo.KeyComparer.Equals(key, _collectionGroupingInfo.GetKey((TGroup)g)));
        if (group == null) {
          group = _collectionGroupingInfo.CreateGroup(key);
          _collection.Add(group);
        }
        _collectionGroupingInfo.GetItems((TGroup)group).AddRange(_collectionGroupingInfo.GetItems(newGroup));
      }
    }

    /// <summary>
    /// Maps the grouped initial load through OnInitialAsyncValue, so interface users receive this
    /// view as a flat item sequence.
    /// </summary>
    IAsyncValue<IEnumerable<TValue>> IAsyncPagingCollectionView<TValue>.InitialAsyncValue => InitialAsyncValue.Select(OnInitialAsyncValue);
    private IEnumerable<TValue> OnInitialAsyncValue(IEnumerable<TGroup> groups) {
      // Counts items across every loaded group, not only the groups passed in. With a page size of
      // 10 and 7 items loaded, the maximum becomes 7 and paging stops. With 10 or more items, the
      // original cap is restored and paging continues.
      if (_pageSize > _collection.Sum(ItemsPerGroup)) { // the last page is reached
        _maxItems = _collection.Sum(ItemsPerGroup);
        _lastPageReceived = true;
      } else {
        _maxItems = _initMaxItems;
        _lastPageReceived = false;
      }
      return this;
    }

    private int ItemsPerGroup(object g) => _collectionGroupingInfo.GetItems((g as TGroup)).Count;
    /// <summary>
    /// Flattens the groups in collection order into one item sequence.
    /// </summary>
    IEnumerator<TValue> IEnumerable<TValue>.GetEnumerator() => ((IEnumerable<TGroup>)this).SelectMany(_collectionGroupingInfo.GetItems).GetEnumerator();

    /// <summary>
    /// Source of flat item pages, called with a page number and a page size.
    /// </summary>
    public delegate IAsyncValue<IEnumerable<TValue>> GroupAsyncPagingFunc(int page, int pageSize);
  }
}
