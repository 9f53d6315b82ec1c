/*
 * Keeps a bindable collection and a ListViewBase's SelectedItems in step in both directions. On
 * attach, the list's selection is replaced by the collection's contents. After that, collection
 * changes are mirrored into the list on the dispatcher, and the list's selection changes are
 * written back into the collection. Assigning a different collection re-attaches, which copies it
 * in again and restarts both subscriptions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Views.Behaviors;

namespace ApplicationFramework.Behaviors
{
    public class MultiSelectBehavior : BehaviorBase<ListViewBase>
    {
        /// <summary>
        /// The change callback re-attaches whenever a new collection object is assigned, not when
        /// items inside it change.
        /// </summary>
        public static readonly DependencyProperty SelectedItemsProperty =
            DependencyProperty.Register(nameof(SelectedItems), typeof(object), typeof(MultiSelectBehavior),
                new PropertyMetadata(new ObservableCollection<object>(), OnCollectionChanged));
        public MultiSelectBehavior()
        {
            // Each behavior starts with a collection of its own, so lists that bind none do not share one.
            SelectedItems = new ObservableCollection<object>();
        }
        public object SelectedItems
        {
            get { return GetValue(SelectedItemsProperty); }
            set { SetValue(SelectedItemsProperty, value); }
        }
        private static void OnCollectionChanged(DependencyObject dependencyObject,
            DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            (dependencyObject as MultiSelectBehavior).ReAttach();
        }
        protected override IDisposable Attach()
        {
            // A null or non-enumerable value is treated as an empty selection.
            IEnumerable originalSelection = SelectedItems as IEnumerable ?? Enumerable.Empty<object>();

            var listViewSelection = AssociatedObject.SelectedItems;
            if (listViewSelection.Any())
            {
                // Clearing first leaves the list holding exactly the collection's items.
                listViewSelection.Clear();
            }
            foreach (object item in originalSelection)
            {
                listViewSelection.Add(item);
            }

            // Both subscriptions sit in one CompositeDisposable, so detaching stops the two sync
            // directions together.
            return new CompositeDisposable
            {
                (SelectedItems as INotifyCollectionChanged).ObserveCollection().ObserveOn(this.GetDispatcherScheduler())
                    .Subscribe(UpdateListView,
                        e =>
                            this.Log()
                                .Error("An error occurred in MultiSelectBehavior CollectionChanged subscription.")),

                Observable.FromEventPattern<SelectionChangedEventHandler, SelectionChangedEventArgs>(
                    h => AssociatedObject.SelectionChanged += h, h => AssociatedObject.SelectionChanged -= h,
                                DispatcherScheduler)
                    .Subscribe(
                        eventArgs => UpdateSelectedItems(eventArgs.EventArgs),
                        e =>
                            this.Log()
                                .Error("An error occurred in MultiSelectBehavior SelectionChanged subscription.")),
            };
        }
        private void UpdateListView(NotifyCollectionChangedEventArgs e)
        {
            var listViewSelection = AssociatedObject.SelectedItems;

            // A Reset carries no item lists, so the whole list selection is cleared.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                listViewSelection.Clear();
                return;
            }

            if (e.OldItems != null)
            {
                foreach (object item in e.OldItems)
                {
                    listViewSelection.Remove(item);
                }
            }

            if (e.NewItems != null)
            {
                foreach (object item in e.NewItems)
                {
                    // Each change echoes back through the other subscription. This check stops
                    // that echo from adding an item twice, for example when the list's own
                    // selection change has already pushed the item into the collection.
                    if (!listViewSelection.Contains(item))
                    {
                        listViewSelection.Add(item);
                    }
                }
            }
        }

        private void UpdateSelectedItems(SelectionChangedEventArgs e)
        {
            // Dynamic dispatch resolves Remove, Contains and Add on whatever collection type is
            // bound, at runtime.
            dynamic originalSelection = SelectedItems;

            foreach (var removedItem in e.RemovedItems)
            {
                originalSelection.Remove(removedItem);
            }

            foreach (var addedItem in e.AddedItems)
            {
                // Same duplicate guard as in UpdateListView, for the echo coming from the
                // collection side.
                if (!originalSelection.Contains(addedItem))
                {
                    originalSelection.Add(addedItem);
                }
            }
        }

    }
}
