/*
 * Lays out virtualized items in a mosaic grid, where an item can span several cells along the
 * wrapping axis (across) and the scrolling axis (along the scroll). Configure builds the cell
 * size, the items per line, a layout generator and cached cell/rect converters from the viewport
 * and the configuration chain. EstimateTotalSize runs Configure, then measures the positions
 * already computed and extrapolates the rest. Render depends on that prior call, because
 * `_isReady` is only set by Configure, and it scans outward from the last rendered range. Expected
 * sizes are attached to item objects in a static store. Layout stays valid only while the last
 * item read with an expected size still sits at the same index.
 */
using velneNex.Umbrella.Collections;
using velneNex.Umbrella.Disposables;
using velneNex.Umbrella.Views.Extensions;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Markup;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Patterns.Collections;
using velneNex.Umbrella.Utilities.Core;
using velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies.Mosaic;
using velneNex.Umbrella.Views.Controls.VirtualizingPanel.Utils;
using Windows.Foundation;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies
{
	/// <remarks>
	/// The behavior of this strategy can be controlled with the DEBUG_MOSAIC tag
	/// </remarks>
	[ContentProperty(Name = "Configurations")]
	public class MosaicStrategy : DependencyObject, IVirtualizingPanelStrategy
	{
		#region Dependency properties declaration

		/// <summary>
		/// Registered values feed Configure through BuildItemSize and the converters; changing them
		/// takes effect on the next Configure that rebuilds.
		/// </summary>
		public static readonly DependencyProperty ConfigurationsProperty =
				DependencyProperty.Register(
						"Configurations", typeof(MosaicPanelConfigurationCollection), typeof(MosaicStrategy), new PropertyMetadata(null));

		public static readonly DependencyProperty OrientationProperty =
				DependencyProperty.Register(
						"Orientation", typeof(Orientation), typeof(MosaicStrategy), new PropertyMetadata(Orientation.Vertical));

		public static readonly DependencyProperty WrappingAxisInterElementSpaceProperty =
				DependencyProperty.Register(
						"WrappingAxisInterElementSpace", typeof(double), typeof(MosaicStrategy), new PropertyMetadata(0.0));

		public static readonly DependencyProperty ScrollingAxisInterElementSpaceProperty =
				DependencyProperty.Register(
						"ScrollingAxisInterElementSpace", typeof(double), typeof(MosaicStrategy), new PropertyMetadata(0.0));

		#endregion

		private const string _expectedCellSizeKey = "MosaicStrategy.ItemExpectedCellSize";
		
		/// <summary>
		/// Static, so an expected size set for an item object is visible to every MosaicStrategy
		/// instance.
		/// </summary>
		private static readonly WeakAttachedDictionary<object, string> _expectedSizes = new WeakAttachedDictionary<object, string>();

		#region Logging
		/// <summary>
		/// The Conditional attribute removes calls, argument evaluation included, unless the
		/// DEBUG_MOSAIC symbol is defined.
		/// </summary>
		[Conditional("DEBUG_MOSAIC")]
		private void LogDebug(string pattern, params object[] parameters)
		{
			this.Log().DebugFormat(pattern, parameters);
		}
		#endregion

		public static void SetExpectedSize(object item, int wrappingAxisLength, int scrollingAxisLength, int? wrappingAxisMinLength = null)
		{
			SetExpectedSize(item, new CellSize
			{
				WrappingAxisLength = wrappingAxisLength,
				ScrollingAxisLength = scrollingAxisLength,
				WrappingAxisMinLength = wrappingAxisMinLength
			});
		}

		public static void SetExpectedSize(object item, CellSize size)
		{
			_expectedSizes.SetValue(item, _expectedCellSizeKey, size);
		}

		/// <summary>
		/// Returns whatever was stored for the item; the private index overload below consults this
		/// for each position the generator asks about.
		/// </summary>
		public static CellSize GetExpectedSize(object item)
		{
			return _expectedSizes.GetValue<CellSize>(item, _expectedCellSizeKey);
		}

		#region Public properties

		public MosaicPanelConfigurationCollection Configurations
		{
			get { return (MosaicPanelConfigurationCollection)GetValue(ConfigurationsProperty); }
			set { SetValue(ConfigurationsProperty, value); }
		}

		public Orientation Orientation
		{
			get { return (Orientation)GetValue(OrientationProperty); }
			set { SetValue(OrientationProperty, value); }
		}

		public double WrappingAxisInterElementSpace
		{
			get { return (double)GetValue(WrappingAxisInterElementSpaceProperty); }
			set { SetValue(WrappingAxisInterElementSpaceProperty, value); }
		}

		public double ScrollingAxisInterElementSpace
		{
			get { return (double)GetValue(ScrollingAxisInterElementSpaceProperty); }
			set { SetValue(ScrollingAxisInterElementSpaceProperty, value); }
		}

		/// <summary>
		/// When true, Configure rebuilds the generator whenever ExpectedSizesAreValid detects that
		/// the tracked item has moved.
		/// </summary>
		public bool IsExpectedSizesEnforcementEnabled { get; set; }

		/// <summary>
		/// Null until the first Configure that builds the cache; both converters are memoized and
		/// replaced together.
		/// </summary>
		public Func<Cell, Rect> CellToRectMeasuringAlgorithm { get; private set; }

		public Func<Rect, Cell> RectToCellMeasuringAlgorithm { get; private set; }
		#endregion

		private IReadOnlyList<VirtualizedItem> _items;
		private bool _isReady;
		private double _configuredWrappingAxisLength;
		private Orientation _configuredOrientation;
		private Size _itemSize;
		private IGridLayoutGenerator _generator;
		/// <summary>
		/// -1 never matches a real count, so the first successful Configure always builds a
		/// generator.
		/// </summary>
		private int _itemsPerLine = -1;
		private int _lastRenderedFirstItemIndex;
		/// <summary>
		/// With first 0 and last -1, the first Render's initial loop runs zero times, the backward
		/// scan starts at -1, and only the forward scan from index 0 runs.
		/// </summary>
		private int _lastRenderedLastItemIndex = -1;
		/// <summary>
		/// Index up to which EstimateTotalSize measured exact positions; Render compares the
		/// rendered end against it.
		/// </summary>
		private int _lastCalculatedItemIndex = -1;
		/// <summary>
		/// Positions filled on demand from the generator, so reading index i can compute every
		/// position up to i.
		/// </summary>
		private LazyAutoLoadingList<Rect> _finalSizes;
		private IList<SpanningDefinition> _spanningDefinitions;
		/// <summary>
		/// Highest-index item whose expected size the generator read, with its index below; used to
		/// detect inserts or moves that invalidate the layout.
		/// </summary>
		private WeakReference _lastItemWithExpectedSize;
		private int _lastItemWithExpectedSizeIndex = -1;

		public VirtualizingStrategyPanel Panel { get; private set; }

		/// <summary>
		/// Remaining items at or below this many lines are measured exactly instead of estimated;
		/// with 4 items per line that is 8 items.
		/// </summary>
		private const int _lineEndTrigger = 2;

		public MosaicStrategy()
		{
			Configurations = new MosaicPanelConfigurationCollection();
			IsExpectedSizesEnforcementEnabled = true;
		}

		/// <summary>
		/// Layout state is not reset here; everything is built lazily by the first Configure. The
		/// returned disposable holds nothing to release.
		/// </summary>
		public IDisposable Init(VirtualizingStrategyPanel panel, IReadOnlyList<VirtualizedItem> items)
		{

			_items = items;
			Panel = panel;

			Configurations.ForEach(c => c.Init(this));

			return NullDisposable.Instance;
		}

		private void Configure(Size viewPortSize)
		{
			var orientation = Orientation;

			// The wrapping axis is the one items wrap across: viewport height when scrolling
			// horizontally, width when scrolling vertically.
			var wrappingAxisLength = orientation == Orientation.Horizontal ? viewPortSize.Height : viewPortSize.Width;

			// Checked before the rebuild test, so an item that moved forces a rebuild even when
			// the viewport is unchanged.
			var mustForceResyncExpectedSizes = !ExpectedSizesAreValid();

			// Changes under one unit are ignored, so 800.4 after 800 causes no rebuild, while 801
			// does.
			if (!_isReady || _configuredOrientation != orientation || Math.Abs(_configuredWrappingAxisLength - wrappingAxisLength) >= 1 || mustForceResyncExpectedSizes)
			{
				var size = BuildItemSize(wrappingAxisLength, viewPortSize);
				var itemSize = orientation == Orientation.Horizontal
						? new Size(size.ScrollingAxisItemLength, size.WrappingAxisItemLength)
						: new Size(size.WrappingAxisItemLength, size.ScrollingAxisItemLength);

				// A zero size leaves `_isReady` untouched; before the first success,
				// EstimateTotalSize then returns an empty size and Render does nothing.
				if (itemSize == new Size(0, 0))
				{
					return;
				}

				var itemsPerLine = MeasureHelper.GetItemsPerLine(wrappingAxisLength, size.WrappingAxisItemLength, size.WrappingAxisInterElementSpace);

				// The generator depends on items per line and expected sizes; the cached
				// converters and positions also depend on item size, so they rebuild in either
				// case.
				var mustRebuildGenerator = mustForceResyncExpectedSizes || _itemsPerLine != itemsPerLine;
				var mustRebuildCache = mustRebuildGenerator || !_itemSize.IsSimilarTo(itemSize);

				if (mustRebuildGenerator)
					_generator = BuildGenerator(itemsPerLine);

				if (mustRebuildCache)
				{
					CellToRectMeasuringAlgorithm = GetCellToRectMeasuringMethod(itemSize).AsMemoized();
					RectToCellMeasuringAlgorithm = GetRectToCellMeasuringMethod(itemSize).AsMemoized();

					_generator.SetCellMeasuringMethod(CellToRectMeasuringAlgorithm);

					// Replacing the list discards every cached position, so they are recomputed
					// with the new generator and converters.
					_finalSizes = new LazyAutoLoadingList<Rect>(_generator.GetPosition, 1024);

					// Tracking restarts because the new generator will read expected sizes afresh.
					ResetExpectedSizeValidation();
				}

				_itemsPerLine = itemsPerLine;
				_itemSize = itemSize;
				_configuredOrientation = orientation;
				_configuredWrappingAxisLength = wrappingAxisLength;
				_isReady = true;
			}
		}

		public Size EstimateTotalSize(Size viewPortSize)
		{
			Configure(viewPortSize);

			if (!_isReady)
			{
				return new Size();
			}

			var itemsCount = _items.Count;

			// Only the positions already cached are measured exactly; the remainder is
			// extrapolated.
			var lastIndexWithFinalValue = Math.Min(_finalSizes.Count - 1, itemsCount - 1);
			var numberOfItemsTotalSizeToEstimate = itemsCount;
			var totalSize = new Size();

			if (lastIndexWithFinalValue >= 0)
			{
				numberOfItemsTotalSizeToEstimate = itemsCount - (lastIndexWithFinalValue + 1);
				// If few items remain, they are measured too; setting the last index to itemsCount
				// - 1 makes the loop below compute them through the lazy list.
				if (IsFewItems(numberOfItemsTotalSizeToEstimate))
				{
					lastIndexWithFinalValue = itemsCount - 1;
					numberOfItemsTotalSizeToEstimate = 0;
				}

				double w = 0;
				double h = 0;
				// Scans the last itemsPerLine + 1 positions, because a spanning item on an earlier
				// line may reach further than the final item; Right and Bottom give the extent.
				for (int i = Math.Max(0, lastIndexWithFinalValue - _itemsPerLine); i <= lastIndexWithFinalValue; i++)
				{
					var r = _finalSizes[i];
					w = Math.Max(w, r.Right);
					h = Math.Max(h, r.Bottom);
				}

				totalSize = new Size(w, h);
			}

			_lastCalculatedItemIndex = lastIndexWithFinalValue;

			if (numberOfItemsTotalSizeToEstimate > 0)
			{
				return EstimateSizeFor(totalSize, numberOfItemsTotalSizeToEstimate);
			}

			return totalSize;
		}


		public void Render(RenderingOperation operation)
		{
			if (!_isReady || !_items.Any())
			{
				return;
			}
			{
				var simulatedViewZone = operation.SimulatedZone;

				Func<Rect, bool> isVisible;

				// Visibility is tested only along the scrolling axis, since the wrapping axis
				// always fits the viewport.
				if (_configuredOrientation == Orientation.Horizontal)
				{
					isVisible = rect => (rect.Right) > simulatedViewZone.Left && (rect.X) < simulatedViewZone.Right;
				}
				else
				{
					isVisible = rect => (rect.Bottom) > simulatedViewZone.Top && (rect.Top) < simulatedViewZone.Bottom;
				}

				int? startIndex = null;
				int? endIndex = null;

				// First rechecks the previously rendered range, which stays cheap for small
				// scrolls.
				for (int itemIndex = _lastRenderedFirstItemIndex; itemIndex < Math.Min(_lastRenderedLastItemIndex + 1, _items.Count); itemIndex++)
				{
					var item = _items[itemIndex];
					var rect = _finalSizes[itemIndex];

					if (isVisible(rect))
					{
						startIndex = startIndex ?? itemIndex;
						endIndex = itemIndex;
						operation.Show(item, rect);
					}
				}

				// Scans backward when nothing was visible or the first visible item is the old
				// first. It stops at the first invisible item after a visible one, but continues
				// to index 0 while none has been found.
				if (startIndex == null || startIndex <= _lastRenderedFirstItemIndex)
				{
					//Lookup backward
					for (int itemIndex = Math.Min(_lastRenderedFirstItemIndex - 1, _items.Count - 1); itemIndex >= 0; itemIndex--)
					{
						var item = _items[itemIndex];
						var rect = _finalSizes[itemIndex];
						if (isVisible(rect))
						{
							startIndex = itemIndex;
							endIndex = endIndex ?? itemIndex;
							operation.Show(item, rect);
						}
						else if (endIndex != null)
						{
							break; ;
						}
					}
				}

				// Scans forward on the same pattern, starting just past the old last index.
				if (endIndex == null || endIndex >= _lastRenderedLastItemIndex)
				{
					//Lookup forward
					for (int itemIndex = _lastRenderedLastItemIndex + 1; itemIndex < _items.Count; itemIndex++)
					{
						var item = _items[itemIndex];
						var rect = _finalSizes[itemIndex];
						if (isVisible(rect))
						{
							startIndex = startIndex ?? itemIndex;
							endIndex = itemIndex;
							operation.Show(item, rect);
						}
						else if (startIndex != null)
						{
							break; ;
						}
					}
				}

				if (startIndex != null && endIndex != null)
				{

					// Measures how far rendering reached past the exactly measured index. Example:
					// 1000 items, measured up to 200, visible end 320 gives 120 > 100, so the
					// total size is invalidated.
					int? itemsDiff = endIndex - _lastCalculatedItemIndex;
					int missingItemsCount = _items.Count - _finalSizes.Count;
					bool mustEstimateSizes = missingItemsCount > 0 && IsFewItems(missingItemsCount);


					if (mustEstimateSizes || itemsDiff > _items.Count * 0.1)
					{
						Panel.InvalidateTotalSize(mustEstimateSizes, "Render");
					}

					_lastRenderedFirstItemIndex = startIndex.Value;
					_lastRenderedLastItemIndex = endIndex.Value;
				}
				else
				{
					// Nothing visible, for example after a large jump or an item change, so the
					// total size is requested again with estimation.
					Panel.InvalidateTotalSize(true, "Render");
				}
			}
		}

		public Rect GetItemPosition(int index, VirtualizedItem item)
		{
			// The item argument is unused; the position comes from the index alone and may be
			// computed on this call.
			return _finalSizes[index];
		}

		private bool IsFewItems(int remainingItems)
		{
			return remainingItems <= _lineEndTrigger * _itemsPerLine;
		}

		/// <summary>
		/// Projects the remaining items into cell area using spanning probabilities. Example: 100
		/// items and one definition with probability 0.1 and span 2×2 give 10 items × 4 = 40 cells,
		/// plus 90 simple cells, for 130 cells. With 4 per line that is 32.5 lines, added to the
		/// origin's scrolling extent. Spacing is not included in the projection.
		/// </summary>
		private Size EstimateSizeFor(Size origin, int itemsCount)
		{
			var expectedProbabilities = _spanningDefinitions
					.Select(def => new { itemsCount = def.ExpectedProbability * itemsCount, itemArea = def.ScrollingAxisSpan * def.WrappingAxisSpan })
					.ToArray();

			var smallSpanningItemsCount = expectedProbabilities.Sum(x => x.itemsCount);
			var sumOfItemAreas = expectedProbabilities.Sum(x => x.itemsCount * x.itemArea);

			var simpleItemsCount = itemsCount - smallSpanningItemsCount;

			var totalProjectedAreaCount = sumOfItemAreas + simpleItemsCount;

			var projectedSize = new Size();

			// The wrapping extent is fixed at itemsPerLine cells; only the scrolling extent grows
			// with the estimate.
			if (_configuredOrientation == Orientation.Horizontal)
			{
				projectedSize.Height = _itemSize.Height * _itemsPerLine;
				projectedSize.Width = origin.Width + _itemSize.Width * totalProjectedAreaCount / _itemsPerLine;
			}
			else
			{
				projectedSize.Height = origin.Height + _itemSize.Height * totalProjectedAreaCount / _itemsPerLine;
				projectedSize.Width = _itemSize.Width * _itemsPerLine;
			}

			return projectedSize;
		}

		private WrappedItemSize BuildItemSize(double wrappingAxisLength, Size viewPortSize)
		{
			// Each configuration transforms the size in collection order, starting from zero
			// lengths and the spacing properties, so later configurations see and can override
			// earlier results.
			return Configurations.Aggregate(new WrappedItemSize
			{
				WrappingAxisItemLength = 0,
				ScrollingAxisItemLength = 0,

				WrappingAxisInterElementSpace = WrappingAxisInterElementSpace,
				ScrollingAxisInterElementSpace = ScrollingAxisInterElementSpace
			},
					(s, c) => c.GetItemSize(s, wrappingAxisLength, viewPortSize));
		}

		private IGridLayoutGenerator BuildGenerator(int wrappingAxisItemsPerLine)
		{
			var configs = Configurations.ToArray();

			// Per-line constraints are folded through a snapshot of the configurations, in order,
			// starting from an empty list.
			Func<int, IList<Cell>> createConstraints = line => configs.Aggregate((IList<Cell>)new List<Cell>(),
					(constraints, c) => c.GetLayoutConstraints(constraints, line));

			// Also stored for EstimateSizeFor, so estimates match the definitions the generator
			// was built with.
			_spanningDefinitions = Configurations.Aggregate((IList<SpanningDefinition>)new List<SpanningDefinition>(),
					(spannings, config) => config.GetSpanningDefinitions(spannings));

			return new MosaicLayoutGenerator(wrappingAxisItemsPerLine, createConstraints, GetExpectedSize, _spanningDefinitions.ToArray());
		}

		private bool ExpectedSizesAreValid()
		{
			// Valid when enforcement is off, when no item has been tracked, or when the same
			// object still sits at the tracked index. An insert before that index shifts it and
			// fails the check.
			return !IsExpectedSizesEnforcementEnabled ||
			       _lastItemWithExpectedSize == null ||
			       (
							_lastItemWithExpectedSizeIndex < _items.Count &&
							_lastItemWithExpectedSize.IsAlive &&
							_lastItemWithExpectedSize.Target.SafeEquals(_items[_lastItemWithExpectedSizeIndex].Value)
						);
		}

		private void ResetExpectedSizeValidation()
		{
			_lastItemWithExpectedSize = null;
			_lastItemWithExpectedSizeIndex = -1;
		}

		private void UpdateItemExpectedSizeValidation(object item, int itemIndex)
		{
			// Only the highest index read is kept, and >= lets the same index refresh its
			// reference.
			if (itemIndex >= _lastItemWithExpectedSizeIndex)
			{
				_lastItemWithExpectedSizeIndex = itemIndex;
				_lastItemWithExpectedSize = new WeakReference(item);
			}
		}

		private CellSize GetExpectedSize(int itemIndex)
		{
			// An index beyond the item count yields no expected size.
			if (itemIndex < _items.Count)
			{
				var item = _items[itemIndex].Value;
				var itemExpectedSize = GetExpectedSize(item);

				if (itemExpectedSize != null)
				{
					UpdateItemExpectedSizeValidation(item, itemIndex);
				}

				return itemExpectedSize;
			}

			return null;
		}

		private Func<Cell, Rect> GetCellToRectMeasuringMethod(Size itemSize)
		{
			// Reads the Orientation property, which equals `_configuredOrientation` when Configure
			// calls this.
			Func<Cell, Rect> cellToRectMeasuringMethod
					= Orientation == Orientation.Horizontal
							? (Func<Cell, Rect>)(position => CellToSizeHorizontal(itemSize, position))
							: position => CellToSizeVertical(itemSize, position);
			return cellToRectMeasuringMethod;
		}

		private Func<Rect, Cell> GetRectToCellMeasuringMethod(Size itemSize)
		{
			Func<Rect, Cell> rectToPositionMeasuringMethod
					= Orientation == Orientation.Horizontal
							? (Func<Rect, Cell>)(rect => SizeToCellHorizontal(itemSize, rect))
							: rect => SizeToCellVertical(itemSize, rect);
			return rectToPositionMeasuringMethod;
		}

		private Rect CellToSizeHorizontal(Size itemSize, Cell position)
		{
			// Offset is index × (size + spacing), and length is span × (size + spacing) minus one
			// trailing spacing. Example: width 100, spacing 10, index 2, span 2 gives X 220 and
			// Width 210.
			return new Rect
			{
				X = position.ScrollingIndex * (itemSize.Width + ScrollingAxisInterElementSpace),
				Y = position.WrappingIndex * (itemSize.Height + WrappingAxisInterElementSpace),

				Width = position.ScrollingAxisLength * (itemSize.Width + ScrollingAxisInterElementSpace) - ScrollingAxisInterElementSpace,
				Height = position.WrappingAxisLength * (itemSize.Height + WrappingAxisInterElementSpace) - WrappingAxisInterElementSpace,
			};
		}

		private Rect CellToSizeVertical(Size itemSize, Cell position)
		{
			return new Rect
			{
				X = position.WrappingIndex * (itemSize.Width + WrappingAxisInterElementSpace),
				Y = position.ScrollingIndex * (itemSize.Height + ScrollingAxisInterElementSpace),

				Width = position.WrappingAxisLength * (itemSize.Width + WrappingAxisInterElementSpace) - WrappingAxisInterElementSpace,
				Height = position.ScrollingAxisLength * (itemSize.Height + ScrollingAxisInterElementSpace) - ScrollingAxisInterElementSpace
			};
		}

		private Cell SizeToCellHorizontal(Size itemSize, Rect finalRect)
		{
			// Inverts CellToSizeHorizontal: 220 / 110 = 2. Adding the spacing back before dividing
			// recovers the span: (210 + 10) / 110 = 2. Ceiling rounds any fractional remainder up.
			var scrollingIndex = (int)Math.Ceiling(finalRect.X / (itemSize.Width + ScrollingAxisInterElementSpace));
			var wrappingIndex = (int)Math.Ceiling(finalRect.Y / (itemSize.Height + WrappingAxisInterElementSpace));

			var scrollingAxisLength = (int)Math.Ceiling((finalRect.Width + ScrollingAxisInterElementSpace) / (itemSize.Width + ScrollingAxisInterElementSpace));
			var wrappingAxisLength = (int)Math.Ceiling((finalRect.Height + WrappingAxisInterElementSpace) / (itemSize.Height + WrappingAxisInterElementSpace));

			return new Cell(wrappingIndex, scrollingIndex, wrappingAxisLength, scrollingAxisLength);
		}

		private Cell SizeToCellVertical(Size itemSize, Rect finalRect)
		{
			// Same inversion as the horizontal case, with wrapping on X and scrolling on Y.
			var wrappingIndex = (int)Math.Ceiling(finalRect.X / (itemSize.Width + WrappingAxisInterElementSpace));
			var scrollingIndex = (int)Math.Ceiling(finalRect.Y / (itemSize.Height + ScrollingAxisInterElementSpace));

			var wrappingAxisLength = (int)Math.Ceiling((finalRect.Width + WrappingAxisInterElementSpace) / (itemSize.Width + WrappingAxisInterElementSpace));
			var scrollingAxisLength = (int)Math.Ceiling((finalRect.Height + ScrollingAxisInterElementSpace) / (itemSize.Height + ScrollingAxisInterElementSpace));

			return new Cell(wrappingIndex, scrollingIndex, wrappingAxisLength, scrollingAxisLength);
		}
	}
}
