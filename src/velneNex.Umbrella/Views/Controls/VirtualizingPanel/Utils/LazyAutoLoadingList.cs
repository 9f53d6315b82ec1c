/*
 * Grows a list on demand: reading an index first creates every missing item up to it by calling
 * the factory with that item's index, so items are made in order and kept once made.
 */
using System;
using System.Collections.Generic;

namespace velneNex.Umbrella.Views.Controls.VirtualizingPanel.Utils
{
    /// <summary>
    /// Wraps a List to generate new items on demand
    /// An 'index' parameter is passed to the item-creating function
    /// </summary>
    internal class LazyAutoLoadingList<T>
        where T : struct
    {
        private readonly Func<int, T> _factory;
        private readonly List<T> _items;

        public LazyAutoLoadingList(Func<int, T> factory, int capacity = 1024)
        {
            _factory = factory;
            _items = new List<T>(capacity);
        }

        public T this[int index]
        {
            get
            {
                // Reading index 5 on an empty list creates items 0 through 5 first; a negative
                // index creates nothing, and the list's indexer then throws.
                LoadTo(index);
                return _items[index];
            }
            set
            {
                // Fills only up to the slot before, so setting index 3 on an empty list creates
                // items 0 to 2 and then appends the value, without calling the factory for 3.
                LoadTo(index - 1);
                if (index == _items.Count)
                {
                    _items.Add(value);
                }
                else
                {
                    _items[index] = value;
                }
            }
        }

        public void LoadTo(int index)
        {
            // Starts at the current count, so items already created are never made again.
            for (int i = _items.Count; i <= index; i++)
            {
                _items.Add(_factory(i));
            }
        }

        public int Count { get { return _items.Count; } }
    }
}
