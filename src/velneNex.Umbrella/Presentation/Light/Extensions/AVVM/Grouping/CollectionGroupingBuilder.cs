/*
 * Collects the delegates and settings for a grouping info. Build copies the current values into a
 * new CollectionGroupingInfo, and uses the default TKey equality comparer when KeyComparer is
 * null.
 */
using System;
using System.Collections.Generic;

namespace velneNex.Umbrella.Presentation.Light.Extensions.AVVM.Grouping {
  public class CollectionGroupingBuilder<TGroup, TKey, TItem> : ICollectionGroupingBuilder<TGroup, TKey, TItem> {
    public Func<TGroup, TKey> GroupKeySelector { get; set; }
    public Func<TGroup, IList<TItem>> GroupItemsSelector { get; set; }
    public Func<TKey, TGroup> GroupFactory { get; set; }
    public Func<TItem, TKey> ItemKeySelector { get; set; }
    public string ItemsPath { get; set; }
    public IEqualityComparer<TKey> KeyComparer { get; set; }

    /// <summary>
    /// Each call returns a new instance, so later property changes do not affect infos that were
    /// already built.
    /// </summary>
    public ICollectionGroupingInfo<TGroup, TKey, TItem> Build() {
      return new CollectionGroupingInfo<TGroup, TKey, TItem>(GroupFactory
        , ItemKeySelector
        , GroupKeySelector
        , GroupItemsSelector
        , ItemsPath
        , KeyComparer ?? EqualityComparer<TKey>.Default
      );
    }
  }
}
