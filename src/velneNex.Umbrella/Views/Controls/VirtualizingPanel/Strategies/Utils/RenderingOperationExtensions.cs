/*
 * Renders the items that overlap an operation's simulated zone, starting the search from the index
 * range rendered last time rather than from item 0. RenderRelative wraps the item list in a lazy
 * enumerable that measures items on demand and yields the overlapping ones. It shows each one,
 * then reads the first and last matching indexes the enumeration recorded and returns them as the
 * position for the next call. RelativeRenderingPosition.Zero (-1, -1) makes the search begin at
 * index 0.
 */
namespace velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies.Utils
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public static class RenderingOperationExtensions
    {
        /// <summary>
        /// Pass the position returned by the previous call as currentPosition; the result is (-1,
        /// -1) when no item overlaps the zone.
        /// </summary>
        public static RelativeRenderingPosition RenderRelative(this RenderingOperation operation, RelativeRenderingPosition currentPosition, IReadOnlyList<VirtualizedItem> items, Func<int, VirtualizedItem, Windows.Foundation.Rect> measure)
        {
            var zone = operation.SimulatedZone;

            // Items that overlap the zone, even partly, pass the filter; an item outside it stops
            // the scan.
            var results = new RelativeRenderingEnumerable<VirtualizedItem, Windows.Foundation.Rect>(items, measure, filter: i => i.X < zone.Right && i.Top < zone.Bottom && i.Right > zone.Left && i.Bottom > zone.Top, initialFrom: currentPosition.From, initialTo: currentPosition.To);

            // Show is called in enumeration order, not index order: items found before the
            // starting window arrive in decreasing index order, after those inside it.
            foreach (var result in results)
            {
                operation.Show(result.Source, result.Result);
            }
            // FirstIndex and LastIndex are filled in during enumeration, so they are only
            // meaningful once the foreach has finished.
            return new RelativeRenderingPosition(results.FirstIndex, results.LastIndex);
        }

        /// <summary>
        /// Treats the matching items as one contiguous run: each scan skips leading non-matches and
        /// stops at the first non-match after a match.
        /// </summary>
        private class RelativeRenderingEnumerable<TSource, TResult> : IEnumerable<RelativeRenderingEnumerable<TSource, TResult>.Item>
        {
            private readonly IReadOnlyList<TSource> _items;
            private readonly Func<int, TSource, TResult> _selector;
            private readonly Func<TResult, bool> _filter;

            private readonly int _initialFrom;
            private readonly int _initialTo;

            public RelativeRenderingEnumerable(IReadOnlyList<TSource> items, Func<int, TSource, TResult> selector, Func<TResult, bool> filter, int initialFrom, int initialTo)
            {
                _items = items;
                _selector = selector;
                _filter = filter;
                _initialFrom = initialFrom;
                _initialTo = initialTo;

                this.FirstIndex = -1;
                this.LastIndex = -1;
            }

            /// <summary>
            /// Lowest and highest yielded index; both stay -1 when nothing matched.
            /// </summary>
            public int FirstIndex { get; private set; }

            public int LastIndex { get; private set; }

            public IEnumerator<Item> GetEnumerator()
            {
                // With Zero (-1, -1) the window becomes 0 to -1, so the first two scans do nothing
                // and the last scans from index 0.
                var initialFrom = Math.Min(Math.Max(_initialFrom, 0), _items.Count);
                var initialTo = Math.Min(_initialTo, _items.Count - 1);
                var firstFound = false;
                var initialLength = initialFrom;

                for (int i = initialFrom; i <= initialTo; i++)
                {
                    TSource item = _items[i];
                    TResult result = _selector(i, item);

                    if (_filter(result))
                    {
                        if (!firstFound)
                        {
                            this.FirstIndex = i;
                        }
                        this.LastIndex = i;

                        firstFound = true;
                        yield return new Item() { Source = item, Result = result, Index = i };
                    }
                    else if (firstFound)
                    {
                        break;
                    }
                }

                // The run can extend below the window only if it began exactly at the window's
                // first index, or if nothing matched yet; LastIndex is set here only when this
                // scan finds the first match.
                if (!firstFound || FirstIndex == initialLength)
                {
                    for (int i = initialFrom - 1; i >= 0; i--)
                    {
                        TSource item = _items[i];
                        TResult result = _selector(i, item);

                        if (_filter(result))
                        {
                            this.FirstIndex = i;

                            if (!firstFound)
                            {
                                this.LastIndex = i;
                            }

                            firstFound = true;
                            yield return new Item() { Source = item, Result = result, Index = i };
                        }
                        else if (firstFound)
                        {
                            break;
                        }
                    }
                }

                // Example: window 10..14 with items 10 to 17 overlapping: the first scan yields
                // 10..14, the backward scan rejects 9 and stops, and this scan yields 15..17 and
                // stops at 18, giving (10, 17).
                if (!firstFound || LastIndex == initialTo)
                {
                    for (int i = initialTo + 1; i < _items.Count; i++)
                    {
                        TSource item = _items[i];
                        TResult result = _selector(i, item);

                        if (_filter(result))
                        {
                            if (!firstFound)
                            {
                                this.FirstIndex = i;
                            }
                            this.LastIndex = i;

                            firstFound = true;
                            yield return new Item() { Source = item, Result = result, Index = i };
                        }
                        else if (firstFound)
                        {
                            break;
                        }
                    }
                }
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            public struct Item
            {
                public TSource Source { get; set; }

                public TResult Result { get; set; }

                public int Index { get; set; }
            }
        }

        /// <summary>
        /// Index range of the items shown by the last RenderRelative call.
        /// </summary>
        public class RelativeRenderingPosition
        {
            internal RelativeRenderingPosition(int from, int to)
            {
                this.To = to;
                this.From = from;
            }

            public int From { get; private set; }

            public int To { get; private set; }

            public static RelativeRenderingPosition Zero = new RelativeRenderingPosition(-1, -1);
        }
    }
}
