/*
 * Lays out items in consecutive lines of fixed thickness stacked along the scroll axis, each
 * filled by LineProvider with the items that fit the line's length. Lines are built lazily and in
 * order, each starting after the previous one's last item, and are cached in _lines. The line
 * holding the final item is never cached, so the cache always ends before it. EstimateTotalSize
 * guesses the total line count from the average number of items per cached line, Render shows only
 * the lines crossing the zone, and collection changes drop cached lines that may no longer match
 * their items. Vertical gives rows stacked downward; Horizontal gives columns stacked rightward.
 */
namespace velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reactive.Linq;
    using velneNex.Umbrella.Extensions;
    using velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies.Utils;
    using velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies.Wrap;
    using Windows.Foundation.Collections;
    using Windows.UI.Xaml.Controls;
    using Windows.UI.Xaml.Data;
    using Windows.UI.Xaml.Markup;

    [Bindable]
    [ContentProperty(Name = "LineProvider")]
    public class WrapStrategy : IVirtualizingPanelStrategy
    {
        private List<LineInfo> _lines = new List<LineInfo>(128);
        private VirtualizingStrategyPanel _panel;
        private IReadOnlyList<VirtualizedItem> _items;
        /// <summary>
        /// Index range of cached lines whose layout has an item-specific length; int.MaxValue and
        /// -1 when there are none.
        /// </summary>
        private int _firstLineWithSpecificSize = int.MaxValue;
        private int _lastLineWithSpecificSize = -1;
        /// <summary>
        /// Length available to each line: viewport height for Horizontal and width for Vertical;
        /// cached lines were built for this value.
        /// </summary>
        private double _lineLength;
        /// <summary>
        /// Line count from the last size estimate; Render compares against it to decide whether to
        /// invalidate the total size.
        /// </summary>
        private int _estimatedLinesCount;
        private const int _fewLines = 5;

        public Orientation Orientation { get; set; }

        public double LineThickness { get; set; }

        public double InterLineSpace { get; set; }

        public Wrap.IItemsLineProvider LineProvider { get; set; }

        /// <summary>
        /// The work for each change runs in the Do step; disposing the returned subscription stops
        /// it, and errors are only logged.
        /// </summary>
        public IDisposable Init(VirtualizingStrategyPanel panel, IReadOnlyList<VirtualizedItem> items)
        {
            LineProvider.Validation().NotNull("LineProvider");

            _panel = panel;
            _items = items;
            return panel.Virtualizer.SourceItems.ObserveItemsChanged
                .Do(HandleCollectionChanged)
                .Subscribe(
                    _ => { }, 
                    e => { this.Log().Error("collection changed subscription failed", e); });
        }

        public Windows.Foundation.Size EstimateTotalSize(Windows.Foundation.Size viewportSize)
        {
            if (_items.Count == 0)
            {
                return default(Windows.Foundation.Size);
            }

            // Lines depend on this length, so a change greater than one unit drops them all: a
            // width going from 400 to 400.6 keeps them, but 402 rebuilds them.
            var lineLength = Orientation == Orientation.Horizontal ? viewportSize.Height : viewportSize.Width;
            if (Math.Abs(_lineLength - lineLength) > 1)
            {
                _lineLength = lineLength;
                ResetLines();
            }

            if (_lines.Count == 0) // is mostly here to complete strategy initialization.
            {
                EagerLoadLines(_fewLines); // First lines are the most important ones.
                // When every item fits on one line, nothing is cached, yet GetOrCreate(0) still
                // returns that line, so this check passes.
                if (_lines.Count == 0 && GetOrCreate(0) == null)
                {
                    this.Log().Error("Failed to generate some lines to initialize the strategy");
                    return new Windows.Foundation.Size();
                }
            }

            // This call may itself build up to ten more lines when few remain.
            _estimatedLinesCount = GetTotalLinesCount();
            double strategyTotalLength = MeasureHelper.GetTotalLength(_estimatedLinesCount, LineThickness, InterLineSpace);

            switch (Orientation)
            {
                case Orientation.Horizontal:
                    return new Windows.Foundation.Size(strategyTotalLength, viewportSize.Height);
                case Orientation.Vertical:
                    return new Windows.Foundation.Size(viewportSize.Width, strategyTotalLength);
                default:
                    throw new ArgumentOutOfRangeException("Orientation");
            }
        }

        public void Render(RenderingOperation operation)
        {
            int firstIndex, lastIndex;
            switch (Orientation)
            {
                case Orientation.Horizontal:
                    firstIndex = (int)(operation.SimulatedZone.Left / (LineThickness + InterLineSpace));
                    lastIndex = (int)(operation.SimulatedZone.Right / (LineThickness + InterLineSpace));
                    break;
                case Orientation.Vertical:
                    firstIndex = (int)(operation.SimulatedZone.Top / (LineThickness + InterLineSpace));
                    lastIndex = (int)(operation.SimulatedZone.Bottom / (LineThickness + InterLineSpace));
                    break;
                default:
                    throw new ArgumentOutOfRangeException("Orientation");
            }

                for (int i = firstIndex; i <= lastIndex; i++)
                {
                    // The final line is returned even though it is not cached; any index beyond it
                    // gives null.
                    var line = GetOrCreate(i);
                    if (line == null)
                    {
                        break; // no more items to display.
                    }

                    // do not use ToArray to go easy on performance.
                    for (var j = 0; j < line.Items.Length; j++)
                    {
                        operation.Show(_items[line.FirstItemIndex + j], line.Items[j]);
                    }
                }

            // Lines built above refine the average items per line, so the estimate may have moved.
            if (_estimatedLinesCount != GetTotalLinesCount())
            {
                _panel.InvalidateTotalSize(true, "Render");
            }
        }

        /// <summary>
        /// One laid-out line: the rectangles of its items in order and the list index of its first
        /// item; a line with no items has LastItemIndex equal to FirstItemIndex-1.
        /// </summary>
        public class LineInfo
        {
            public Windows.Foundation.Rect[] Items { get; set; }

            public int FirstItemIndex { get; set; }

            public int LastItemIndex => FirstItemIndex + Items.Length - 1;

            public bool HasItemSpecificSize { get; set; }
        }

        public Windows.Foundation.Rect GetItemPosition(int index, VirtualizedItem item)
        {
            // An index past the cached lines, including one on the uncached final line, gives -1.
            // Lines are then built in order until one reaches the index, and the loop continues
            // past lines that end before it.
            int lineIndex = LineIndexOf((uint)index);
            LineInfo line;
            if (lineIndex >= 0)
            {
                line = _lines[lineIndex];
            }
            else
            {
                do
                {
                    line = GetOrCreate(_lines.Count); // go further in items...
                }
                while (line.LastItemIndex < index); // do not stop at the first line without any corresponding item.
            }

            return line.Items[index - line.FirstItemIndex];
        }

        private void HandleCollectionChanged(IVectorChangedEventArgs args)
        {
            switch (args.CollectionChange)
            {
                case CollectionChange.ItemChanged:
                    // Only a loaded line with item-specific lengths can change shape when one of
                    // its items changes value.
                    var changedLineIndex = LineIndexOf(args.Index);
                    if (changedLineIndex < 0)
                    {
                        break; // line not loaded yet, it will be created with the new item.
                    }

                    LineInfo changedLine = _lines[changedLineIndex];
                    if (changedLine.HasItemSpecificSize)
                    {
                        // If the rebuilt line still ends on the same item, later lines keep their
                        // start indexes and it can replace the old one in place; otherwise cached
                        // lines from here on are dropped.
                        var recomputedLine = CreateLine(changedLineIndex, changedLine.FirstItemIndex);
                        if (recomputedLine.LastItemIndex == changedLine.LastItemIndex)
                        {
                            _lines[changedLineIndex] = recomputedLine;
                        }
                        else
                        {
                            EnsureSpecificSize(changedLineIndex);
                        }
                    }
                    break;
                case CollectionChange.ItemInserted:
                    if (args.Index < _items.Count - 1) // if inserted as last item, no change.
                    {
                        EnsureSpecificSize(LineIndexOf(args.Index));
                    }
                    break;
                case CollectionChange.ItemRemoved:
                    EnsureSpecificSize(LineIndexOf(args.Index));
                    break;
                case CollectionChange.Reset:
                    ResetLines();
                    break;
            }
        }

        /// <summary>
        /// Lines without item-specific lengths are kept, since their item count does not depend on
        /// which items they hold. Removal therefore starts at the later of the modified line and
        /// the first line with specific lengths.
        /// </summary>
        private void EnsureSpecificSize(int modifiedLineIndex)
        {
            // when removing last element, or inserting/removing the last element of last line
            // we don't want to change the size of anything!
            if (modifiedLineIndex < 0 || modifiedLineIndex > Math.Min(_lastLineWithSpecificSize, _lines.Count - 1))
            {
                return;
            }

            int firstAffectedLine = Math.Max(_firstLineWithSpecificSize, modifiedLineIndex);
            _lines.RemoveRange(firstAffectedLine, _lines.Count - firstAffectedLine);

            // as we removed some of them, last line with specific item size is now earlier
            UpdateLastLineWithSpecificSize(firstAffectedLine);
        }

        /// <summary>
        /// Finds the cached line holding an item, or -1 when the cache does not reach that far.
        /// </summary>
        private int LineIndexOf(uint itemIndex)
        {
            if (_lines.Count == 0)
            {
                return -1;
            }

            LineInfo lastLine = _lines[_lines.Count - 1];
            if (itemIndex > lastLine.LastItemIndex)
            {
                return -1; // line not loaded yet. Is maybe not even created yet.
            }

            // use a "smart" algorithm to limit the nb of iterations over lines when there are a lot.
            double averageLineCount = (double)(lastLine.LastItemIndex + 1) / _lines.Count;
            int approximateIndex = (int)(itemIndex / averageLineCount);

            return new TwoWayEnumerable(approximateIndex, min: 0, max: _lines.Count - 1)
                .First(i =>
                {
                    LineInfo lineInfo = _lines[i];
                    return lineInfo.FirstItemIndex <= itemIndex && lineInfo.LastItemIndex >= itemIndex;
                });
        }

        /// <summary>
        /// Scans down from startIndex for the last remaining line with specific lengths. Example:
        /// after cutting to 4 lines, with the first specific line at 4, startIndex clamps to 3,
        /// which is below it, so both bounds reset.
        /// </summary>
        private void UpdateLastLineWithSpecificSize(int startIndex)
        {
            startIndex = Math.Min(startIndex, _lines.Count - 1); // previous line might have been removed
            if (startIndex < _firstLineWithSpecificSize)
            {
                _firstLineWithSpecificSize = int.MaxValue;
                _lastLineWithSpecificSize = -1;
                return; // no line has custom size
            }

            for (int i = startIndex; i >= 0; i--)
            {
                if (_lines[i].HasItemSpecificSize)
                {
                    _lastLineWithSpecificSize = i;
                    return;
                }
            }

            _lastLineWithSpecificSize = -1; // no line has custom size
       }

        /// <summary>
        /// Drops every cached line so that lines are rebuilt for a new line length or a reset
        /// collection.
        /// </summary>
        private void ResetLines()
        {
            _lines = new System.Collections.Generic.List<LineInfo>(128);
            _firstLineWithSpecificSize = int.MaxValue;
            _lastLineWithSpecificSize = -1;
        }

        private int GetTotalLinesCount()
        {
            // With no loaded line, every item fits on the final line, which is never stored.
            if (_lines.Count == 0)
            {
                return _items.Count == 0 ? 0 : 1;
            }

            LineInfo lastLine = _lines[_lines.Count - 1];
            double averageLineCount = (double)(lastLine.LastItemIndex + 1) / _lines.Count;

            var missingItemsCount = _items.Count - lastLine.LastItemIndex - 1; // available total - loaded total
            // Example: 1000 items and 20 cached lines ending at item 199 give 10 items per line;
            // 800 items remain, which is 80 lines, so the estimate is 1000/10 = 100. With 50 or
            // fewer items left, the remaining lines are built instead.
            if (missingItemsCount / averageLineCount <= _fewLines) // Load a few more lines to stop any virtualization
            {
                // When EagerLoadLines reaches the final line it returns that line's index, so
                // adding one gives the exact count.
                return EagerLoadLines(10) + 1; // all mostly loaded, we know the total number of lines.
            }

            return (int)(_items.Count / averageLineCount); // approximation
        }

        private int EagerLoadLines(int maxLinesToLoad = 20)
        {
            int currentCount = _lines.Count;
            int toLoad = currentCount + maxLinesToLoad;

            for (int i = currentCount; i < toLoad; i++)
            {
                if (GetOrCreate(i) == null)
                {
                    return i - 1; // line i does not exist. Return last line index.
                }
            }

            return toLoad; // we might need to load more, grows the panel size!
        }

        /// <summary>
        /// Lines must be built in order, because each one starts after the previous line's last
        /// item. If the final line is the requested one, it is returned uncached; if the final line
        /// comes before the requested index, null is returned.
        /// </summary>
        private LineInfo GetOrCreate(int lineIndex)
        {
            int loadedLines = _lines.Count;
            if (lineIndex < loadedLines)
            {
                return _lines[lineIndex];
            }

            int firstIndex = loadedLines == 0 ? 0 : _lines[loadedLines - 1].LastItemIndex + 1;
            LineInfo newLine = null;
            for (int i = loadedLines; i <= lineIndex; i++)
            {
                newLine = CreateLine(i, firstIndex);
                if (!AddLine(newLine))
                {
                    if (i >= lineIndex) { return newLine; } // we ended loading lines with `EagerLoad` or were looking for the last one.
                    return null;
                }

                firstIndex = newLine.LastItemIndex + 1; // where will start the next one.
            }

            return newLine;
        }

        private LineInfo CreateLine(int lineIndex, int startIndex)
        {
            // PerformanceSkip yields item values lazily from startIndex, so the provider only
            // visits what it reads; the number of lengths it returns sets how many items the line
            // holds.
            ItemsLine layout = LineProvider.BuildLine(PerformanceSkip(startIndex), Orientation, _lineLength);

            return new LineInfo
            {
                Items = ToRect(lineIndex, layout),
                FirstItemIndex = startIndex,
                HasItemSpecificSize = layout.Items.Any(i => i.IsSpecificToItem)
            };
        }

        /// <summary>
        /// Caches a line unless it holds the last item, in which case false marks it as final. A
        /// cached line with item-specific lengths widens the tracked range.
        /// </summary>
        private bool AddLine(LineInfo line)
        {
            if (line.LastItemIndex < _items.Count - 1)
            {
                _lines.Add(line);

                // for performance reason, as there is more lines created with no specific size then items, we remember last line created with specific size.
                if (line.HasItemSpecificSize)
                {
                    var index = _lines.Count - 1;
                    _firstLineWithSpecificSize = Math.Min(_firstLineWithSpecificSize, index);
                    _lastLineWithSpecificSize = Math.Max(_lastLineWithSpecificSize, index);
                }

                return true;
            }

            // last line reached.
            return false;
        }

        private Windows.Foundation.Rect[] ToRect(int lineIndex, ItemsLine line)
        {
            double thickness = LineThickness;
            double interElement = line.InterElementSpace;
            double previousLinesThickness = lineIndex * (thickness + InterLineSpace);

            Func<ItemLength, Windows.Foundation.Rect> selector;
            switch (Orientation)
            {
                case Orientation.Vertical:
                    double x = 0;
                    // Each item starts where the previous one ended plus InterElementSpace, so
                    // lengths 50 and 70 with spacing 5 give offsets 0 and 55.
                    selector = item =>
                    {
                        var r = new Windows.Foundation.Rect(x, previousLinesThickness, item.Value, thickness);
                        x = r.Right + interElement;
                        return r;
                    };
                    break;

                case Orientation.Horizontal:
                    double y = 0;
                    selector = item =>
                    {
                        var r = new Windows.Foundation.Rect(previousLinesThickness, y, thickness, item.Value);
                        y = r.Bottom + interElement;
                        return r;
                    };
                    break;

                default:
                    throw new ArgumentOutOfRangeException("Orientation");
            }

            // The selectors keep a running offset, so they must run once per item and in order;
            // ToArray does this immediately.
            return line.Items.Select(selector).ToArray();
        }

        /// <summary>
        /// Values of the items from index count to the end of the list.
        /// </summary>
        private IEnumerable<object> PerformanceSkip(int count)
        {
            for (var i = count; i < _items.Count; i++)
            {
                yield return _items[i].Value;
            }
        }
    }
}
