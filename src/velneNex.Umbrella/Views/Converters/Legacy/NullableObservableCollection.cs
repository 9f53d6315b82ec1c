/*
 * Presents an inner ObservableCollection or array with one extra item at the front, produced by
 * NullProvider. CollectionChanged is raised for changes made through this wrapper. Each outer
 * index equals the inner index plus one: index 0 is the generated item, and the inner item at i
 * appears at i + 1. Count, IndexOf, the indexer, Insert and RemoveAt all apply that shift, and the
 * events report outer indexes. This wrapper raises no event for changes made directly on the inner
 * collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using velneNex.Umbrella.Collections;

namespace velneNex.Umbrella.Views.Converters.Legacy
{
    public class NullableObservableCollection<T> : ListDecorator<T>, INotifyCollectionChanged
    {
        public NullableObservableCollection(ObservableCollection<T> inner, Func<T> nullProvider)
            : base(inner)
        {
            NullProvider = nullProvider;
        }

        public NullableObservableCollection(T[] inner, Func<T> nullProvider)
            : base(inner)
        {
            NullProvider = nullProvider;
        }

        /// <summary>
        /// NullProvider is invoked again for every enumeration and every read of index 0, so it can
        /// return a new item each time.
        /// </summary>
        public Func<T> NullProvider { get; private set; }

        public override IEnumerator<T> GetEnumerator()
        {
            // The generated item is yielded first, then the inner items in their own order.
            return new[] { NullProvider() }.Concat(Target).GetEnumerator();
        }

        public override int IndexOf(T item)
        {
            // An item at inner index 2 is reported at 3, which is its position as seen through the
            // indexer.
            return base.IndexOf(item) + 1;
        }

        public override void Insert(int index, T item)
        {
            // The outside index is mapped back to the inner list, and the event reports the outside
            // index.
            base.Insert(index - 1, item);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index));
        }

        public override void RemoveAt(int index)
        {
            // Index 0 is the generated item, which cannot be removed, so the call does nothing and
            // raises no event.
            if (index > 0)
            {
                // The item is read before removal so the Remove event can carry it.
                var removed = base[index - 1];
                base.RemoveAt(index - 1);
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, removed, index));
            }
        }

        public override T this[int index]
        {
            get
            {
                if (index == 0)
                    return NullProvider();

                return base[index - 1];
            }
            set
            {
                base[index - 1] = value;
            }
        }

        public override void Add(T item)
        {
            base.Add(item);
            // The event index is computed after the add. For a list of two items, the new one is
            // at inner 2 and is reported at 3.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, base.IndexOf(item) + 1));
        }

        public override void Clear()
        {
            base.Clear();
            // Reset tells listeners to reread everything, including the generated item that
            // remains at index 0.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public override int Count
        {
            get
            {
                // An empty inner list still gives a count of 1, for the generated item.
                return base.Count + 1;
            }
        }

        public override bool Remove(T item)
        {
            // The index is taken before removal because afterwards the item can no longer be
            // found.
            var innerIndex = base.IndexOf(item);
            if (!base.Remove(item))
                return false;
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, innerIndex + 1));
            return true;
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            var handler = CollectionChanged;
            if (handler != null)
                handler(this, e);
        }
    }
}
