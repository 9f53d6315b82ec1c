/*
 * Holds the delegates that describe how flat items relate to groups: the key of an item or a
 * group, an empty group created for a key, and a group's item list. Grouping code uses the item
 * key and CreateGroup to bucket items, fills groups through GetItems, and compares keys with
 * KeyComparer.
 */
using System;
using System.Collections.Generic;

namespace velneNex.Umbrella.Presentation.Light.Extensions.AVVM.Grouping {
  /// <summary>
  /// basic CollectionGroupingInfo
  /// </summary>
  /// <typeparam name="TGroup">the containing/bigger structure type</typeparam>
  /// <typeparam name="TKey">the key used to identiy each item and group</typeparam>
  /// <typeparam name="TItem">the contained/lower level value type</typeparam>
  public class CollectionGroupingInfo<TGroup, TKey, TItem> : ICollectionGroupingInfo<TGroup, TKey, TItem> {
    private readonly Func<TKey, TGroup> _groupFactory;
    private readonly Func<TItem, TKey> _itemKeySelector;
    private readonly Func<TGroup, TKey> _groupKeySelector;
    private readonly Func<TGroup, IList<TItem>> _groupItemsSelector;

    /// <summary>
    /// keyComparer is stored as given. The builder supplies a default comparer, but this
    /// constructor does not.
    /// </summary>
    public CollectionGroupingInfo(Func<TKey, TGroup> groupFactory, Func<TItem, TKey> itemKeySelector, Func<TGroup, TKey> groupKeySelector, Func<TGroup, IList<TItem>> groupItemsSelector, string groupsItemsPath, IEqualityComparer<TKey> keyComparer) {
      _groupKeySelector = groupKeySelector;
      _groupFactory = groupFactory;
      _itemKeySelector = itemKeySelector;
      _groupItemsSelector = groupItemsSelector;
      ItemsPath = groupsItemsPath;
      KeyComparer = keyComparer;
    }

    public string ItemsPath { get; private set; }
    public IEqualityComparer<TKey> KeyComparer { get; set; }

    /// <summary>
    /// This overload and GetKey(TGroup) differ only in parameter type. If TItem and TGroup are the
    /// same type, calls become ambiguous.
    /// </summary>
    public TKey GetKey(TItem item) {
      return _itemKeySelector(item);
    }

    public TKey GetKey(TGroup group) {
      return _groupKeySelector(group);
    }

    public TGroup CreateGroup(TKey key) {
      return _groupFactory(key);
    }

    /// <summary>
    /// Callers fill the returned list with AddRange, so the selector must hand back the group's own
    /// modifiable list rather than a copy.
    /// </summary>
    public IList<TItem> GetItems(TGroup group) {
      return _groupItemsSelector(group);
    }
  }
}
