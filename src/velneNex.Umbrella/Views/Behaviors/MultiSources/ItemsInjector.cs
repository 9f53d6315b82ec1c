/*
 * Wraps a preceding ICollectionPart and presents a combined list with InjectedItemInfo objects
 * placed among the inner items. The first is placed before inner index InjectionOffset - 1, then
 * one every InjectionInterval + 1 inner items. Init must run first: it fixes offset and interval,
 * builds the index mappings from the preceding part's current Count and starts following
 * DataContext changes. ElementAt, IndexOf and GetTemplate answer for this injector's items
 * themselves and translate everything else to the preceding part. ObserveVectorChanged rewrites
 * the preceding part's change events into outer indexes and updates the mappings as it goes.
 */
namespace velneNex.Umbrella.Views.Behaviors.MultiSources
{
    using System;
    using Concurrency;
    using Windows.UI.Xaml.Markup;
    using velneNex.Umbrella.Extensions;
    using Windows.Foundation.Collections;
    using System.Reactive.Linq;
    using System.Collections.Generic;
    using System.Linq;
    using Windows.UI.Xaml;

    [ContentProperty(Name = "ItemTemplate")]
    public class ItemsInjector : FrameworkElement, IDataContextChanged<ItemsInjector>, ICollectionPart
    {
        public static readonly DependencyProperty InjectionOffsetProperty
            = DependencyProperty.Register("InjectionOffset", typeof(int), typeof(ItemsInjector), new PropertyMetadata(0));

        public static readonly DependencyProperty InjectionIntervalProperty
            = DependencyProperty.Register("InjectionInterval", typeof(int), typeof(ItemsInjector), new PropertyMetadata(5));
        
        public int InjectionOffset
        {
            get { return (int)GetValue(InjectionOffsetProperty); }
            set { SetValue(InjectionOffsetProperty, value); }
        }
        public int InjectionInterval
        {
            get { return (int)GetValue(InjectionIntervalProperty); }
            set { SetValue(InjectionIntervalProperty, value); }
        }

        public DataTemplate ItemTemplate { get; set; }
        
        /// <summary>
        /// Stays empty until Init supplies the part to wrap.
        /// </summary>
        private ICollectionPart _previous = new EmptyCollectionPart();

        // innerIndex => injectedItem
        private List<InjectedItemInfo> _innerMappings;
        // outerIndex => injectedItem or innerItem
        private List<InjectedItemInfo> _outerMappings;

        /// <summary>
        /// Every item this injector created, in creation order, so entry k has Number k + 1. The
        /// shift loops rely on that to start right after a given injected item.
        /// </summary>
        private List<InjectedItemInfo> _injectedItems;

        /// <summary>
        /// Copies taken in Init, so later changes to InjectionOffset or InjectionInterval do not
        /// move items that are already mapped.
        /// </summary>
        private int _injectionOffset;
        private int _injectionInterval;

        public void Init(ICollectionPart previous)
        {
            _previous = previous;

            _injectionOffset = InjectionOffset;
            _injectionInterval = InjectionInterval;

            _innerMappings = new List<InjectedItemInfo>();
            _outerMappings = new List<InjectedItemInfo>();
            _injectedItems = new List<InjectedItemInfo>();

            // Reads _previous.Count, so the preceding part must already hold its items; the lists
            // are filled from scratch.
            InitMappings();
            
            DataContextChangedHelper<ItemsInjector>.Bind(this);
        }

        void IDataContextChanged<ItemsInjector>.OnDataContextChanged(ItemsInjector sender, DataContextChangedEventArgs e)
        {
            // Keeps the Parent of every injected item equal to the injector's DataContext, which
            // CreateItem also sets at creation.
            _injectedItems.ForEach(i => i.Parent = e.NewValue);
        }

        private InjectedItemInfo CreateItem(int number, int outerIndex)
        {
            var item = CreateItem();

            item.Number = number;
            item.OuterIndex = outerIndex;
            item.Parent = this.DataContext;
            _injectedItems.Add(item);
            return item;
        }

        /// <summary>
        /// Subclasses can return a derived InjectedItemInfo; CreateItem(number, outerIndex) fills
        /// it in and registers it.
        /// </summary>
        protected virtual InjectedItemInfo CreateItem()
        {
            return new InjectedItemInfo();
        }

        public object ElementAt(int index)
        {
            // An outer entry holds either the injected item itself or the last injected item
            // before an inner item. Example with offset 1 and interval 5: outer 0 is item #1, and
            // outer 3 also maps to item #1, so the result is inner element 3 - 1 = 2.
            var mapping = _outerMappings[index];
            // None has OuterIndex -1, so inner items before the first injection always take the
            // inner path.
            if (mapping.OuterIndex >= 0 && mapping.OuterIndex == index)
            {
                return mapping;
            }
            return _previous.ElementAt(index - mapping.Number);
        }

        public int IndexOf(object obj)
        {
            var item = obj as InjectedItemInfo;
            // Objects that are not this injector's items, including items injected by another
            // injector, are looked up in the preceding part and shifted to an outer index.
            if (!IsInjectedItem(item))
            {
                return ToOuterIndex(_previous.IndexOf(obj));
            }
            return item.OuterIndex;
        }

        public DataTemplate GetTemplate(object obj, DependencyObject container)
        {
            var item = obj as InjectedItemInfo;

            if (!IsInjectedItem(item))
            {
                return _previous.GetTemplate(obj, container);
            }

            return ItemTemplate;
        }

        public int Count
        {
            get { return _outerMappings.Count; }
        }

        private void InitMappings()
        {
            // Gaps are counted in inner indexes. With offset 1 and interval 5, items are injected
            // before inner 0 and inner 6, landing at outer 0 and 7. An offset below 1 gives a gap
            // below 0 and never injects.
            var step = _injectionInterval + 1;
            var gapIndex = _injectionOffset - 1;
            var lastItem = InjectedItemInfo.None;

            for (int i = 0; i < _previous.Count; i++)
            {
                if (i == gapIndex)
                {
                    // The new item takes the next Number and the outer slot it is about to fill.
                    lastItem = CreateItem(lastItem.Number + 1, _outerMappings.Count);
                    _outerMappings.Add(lastItem);
                    gapIndex += step;
                }
                // The inner item maps to the newest injected item, or to None before the first
                // one.
                _innerMappings.Add(lastItem);
                _outerMappings.Add(lastItem);
            }
        }

        private int ToOuterIndex(int innerIndex)
        {
            if (innerIndex < 0)
            {
                //return -1 for IndexOf wrapper
                return innerIndex;
            }

            // Example: inner 6 maps to item #2, giving outer 8.
            return _innerMappings[innerIndex].Number + innerIndex;
        }

        private bool IsInjectedItem(InjectedItemInfo item)
        {
            // Requires the same instance to sit at its OuterIndex in this injector, which rejects
            // None and items from other parts.
            return item != null && item.OuterIndex >= 0 && _outerMappings.Count > item.OuterIndex && _outerMappings[item.OuterIndex] == item;
        }


        public IObservable<IVectorChangedEventArgs> ObserveVectorChanged()
        {
            // One inner change may become several outer changes, and the mappings are updated
            // while ToOuterChanges is enumerated, in event order.
            return _previous
                .ObserveVectorChanged()
                .SelectMany(ToOuterChanges);
        }

        private IEnumerable<IVectorChangedEventArgs> ToOuterChanges(IVectorChangedEventArgs args)
        {
            switch (args.CollectionChange)
            {
                case CollectionChange.ItemInserted:
                    {
                        // Appending at the end may first inject a new item; inserting inside the
                        // list never injects.
                        var innerIndex = (int)args.Index;
                        int newOuterIndex;

                        InjectedItemInfo innerItem;

                        //append at the end
                        if (innerIndex >= _innerMappings.Count)
                        {
                            var gapIndex = 0;
                            var itemNumber = 0;
                            if (_injectedItems.Count == 0)
                            {
                                //no injected item yet
                                innerItem = InjectedItemInfo.None;

                                // Before any injection outer and inner indexes agree, so the first
                                // gap is at offset - 1 as in InitMappings; an offset below 1 never injects.
                                gapIndex = _injectionOffset > 0 ? _injectionOffset - 1 : int.MaxValue;
                            }
                            else
                            {
                                innerItem = _injectedItems.Last();

                                // The next gap is interval + 2 slots after the last injected item.
                                gapIndex = innerItem.OuterIndex + _injectionInterval + 2;
                                itemNumber = innerItem.Number;
                            }
                            

                            // Example with offset 1, interval 5 and item #2 at outer 7: appending
                            // inner 12 gives 12 + 2 = 14, which reaches the gap 7 + 5 + 2 = 14, so
                            // item #3 is inserted at 14 and the new item goes to 15.
                            newOuterIndex = innerIndex + itemNumber;

                            //the next gap is reached, inject an item before the new one
                            if (newOuterIndex >= gapIndex)
                            {
                                innerItem = CreateItem(itemNumber + 1, newOuterIndex);
                                _outerMappings.Add(innerItem);

                                // The injected item is announced before the new inner item, so
                                // receivers see the indexes in insertion order.
                                yield return new VectorChangedEventArgs(CollectionChange.ItemInserted, (uint)newOuterIndex);
                                
                                newOuterIndex++;
                            }

                            // The appended item maps to the new injected item if one was created,
                            // and otherwise to the last one.
                            _innerMappings.Add(innerItem);
                            _outerMappings.Add(innerItem);
                        }
                        else
                        {
                            // A middle insert takes the mapping of the inner item before it and
                            // sits right after that item in the outer list.
                            innerItem = innerIndex > 0 ? _innerMappings[innerIndex - 1] : InjectedItemInfo.None;
                            newOuterIndex = innerIndex + innerItem.Number;

                            //shift existing injected items
                            for (int i = innerItem.Number; i < _injectedItems.Count; i++)
                            {
                                // Because _injectedItems[k] has Number k + 1, starting at
                                // innerItem.Number moves only the injected items after innerItem,
                                // each one slot down.
                                if (_injectedItems[i] != InjectedItemInfo.None)
                                {
                                    _injectedItems[i].OuterIndex++;
                                }
                            }

                            // No item is injected here, so the run of inner items after the insert
                            // grows by one.
                            _innerMappings.Insert(innerIndex, innerItem);
                            _outerMappings.Insert(newOuterIndex, innerItem);
                        }

                        yield return new VectorChangedEventArgs(CollectionChange.ItemInserted, (uint)newOuterIndex);

                        break;
                    }

                case CollectionChange.ItemRemoved:
                    {
                        var innerIndex = (int)args.Index;
                        // Removal keeps every injected item; only the inner item's outer slot
                        // goes, and later injected items move up one.
                        var innerItem = _innerMappings[innerIndex];

                        var newOuterIndex = innerIndex + innerItem.Number;
                        _innerMappings.RemoveAt(innerIndex);
                        _outerMappings.RemoveAt(newOuterIndex);

                        //shift existing injected items
                        for (int i = innerItem.Number; i < _injectedItems.Count; i++)
                        {
                            if (_injectedItems[i] != InjectedItemInfo.None)
                            {
                                _injectedItems[i].OuterIndex--;
                            }
                        }

                        yield return new VectorChangedEventArgs(CollectionChange.ItemRemoved, (uint)newOuterIndex);
                        break;
                    }

                case CollectionChange.Reset:
                    {
                        _innerMappings.Clear();
                        _outerMappings.Clear();
                        _injectedItems.Clear();

                        // Rebuilds from the preceding part's current Count with the offset and
                        // interval taken in Init, then passes the reset on unchanged.
                        InitMappings();

                        yield return args;
                        break;
                    }
                default:
                    {
                        // Other changes, such as an item replaced in place, keep the mappings;
                        // only the index is translated.
                        var innerIndex = (int)args.Index;
                        var innerItem = _innerMappings[innerIndex];
                        var newOuterIndex = innerIndex + innerItem.Number;
                        //pass through, only index change
                        yield return new VectorChangedEventArgs(args.CollectionChange, (uint)newOuterIndex);
                        break;
                    }
            }
        }
    }
}
