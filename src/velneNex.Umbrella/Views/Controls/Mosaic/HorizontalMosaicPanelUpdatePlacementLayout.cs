/*
 * Lays out the children of a MosaicPanel on a grid with a fixed number of rows (structureNumber)
 * and as many columns as the items need, filling slots column by column: slot index /
 * structureNumber gives the column and slot index % structureNumber gives the row. The overrides
 * supply the horizontal-specific steps to the base class: row size, column creation, grid reset,
 * placement of one item and trimming of spans. State shared across calls lives in the base members
 * SpanStore and SlotIndex, which InitGridStructure resets.
 */
namespace velneNex.Umbrella.Views.Controls.Mosaic
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Windows.Foundation;
	using Windows.UI.Xaml;
	using Windows.UI.Xaml.Controls;

	public class HorizontalMosaicPanelUpdatePlacementLayout : MosaicPanelUpdatePlacementLayoutBase, IMosaicPanelPlacementLayout
	{
		public HorizontalMosaicPanelUpdatePlacementLayout(MosaicPanel mosaicPanel) : base(mosaicPanel)
		{
		}

		/// <summary>
		/// Row height is the available height split evenly over the rows and rounded up. Without
		/// UseControlSize it is the window height minus both margins and a 12-unit gap between
		/// rows, e.g. 768 - 100 - 68 - 2*12 = 576, and 576 / 3 = 192.
		/// </summary>
		protected override double GetItemDimentionCalculatedValue(int structureNumber, Size availableSize)
		{
			double height;
			if (MosaicPanel.UseControlSize)
			{
				height = availableSize.Height;
			}
			else
			{
				height = Window.Current.Bounds.Height
				         - MosaicPanel.AbsoluteBottomMargin
				         - MosaicPanel.AbsoluteTopMargin
				         - (structureNumber - 1) * 12;
			}
			return Math.Ceiling(height / structureNumber);
		}

		/// <summary>
		/// Counts how many rows of the fixed item size fit in the same height used for row sizing,
		/// rounded down, e.g. 576 / 150 = 3.84 gives 3.
		/// </summary>
		protected override int GetMaximumRowsOrColumns(int structureNumber, int itemFixedDimentionValue, Size availableSize)
		{
			double height;
			if (MosaicPanel.UseControlSize)
			{
				height = availableSize.Height;
			}
			else
			{
				height = Window.Current.Bounds.Height
				         - MosaicPanel.AbsoluteBottomMargin
				         - MosaicPanel.AbsoluteTopMargin
				         - (structureNumber - 1) * 12;
			}
			return (int)Math.Floor(height / itemFixedDimentionValue);
		}

		/// <summary>
		/// The closure appends one column each time it runs. A UnitRatio of -1 gives the fixed item
		/// width; any other value scales the row size and rounds up, e.g. 192 * 0.5 = 96.
		/// </summary>
		protected override Action GetHowToAddStructure(int itemFixedDimentionValue, double itemDimentionCalculatedValue)
		{
			return () =>
			{

				if (MosaicPanel.UnitRatio == -1)
				{
					MosaicPanel.ColumnDefinitions.Add(new ColumnDefinition()
					{
						Width = new GridLength(itemFixedDimentionValue)
					});
					return;
				}

				var columnSizeToAdd = Math.Ceiling(itemDimentionCalculatedValue * MosaicPanel.UnitRatio);
				MosaicPanel.ColumnDefinitions.Add(new ColumnDefinition()
				{
					Width = new GridLength(columnSizeToAdd)
				});
			};
		}

		/// <summary>
		/// Rebuilds the grid from scratch: clears stored spans and the slot counter, then adds all
		/// rows at the calculated height. The starting column count uses integer division, so 10
		/// items over 3 rows start with 3 columns; SetItemIntoGrid adds more on demand.
		/// </summary>
		protected override void InitGridStructure(int startIndex, int structureNumber,
										   int itemsCount, double itemDimentionCalculatedValue,
										   Action addStructure)
		{
			SpanStore = new List<MosaicPanel.SpanSynchronizer>();

			MosaicPanel.RowDefinitions.Clear();
			MosaicPanel.ColumnDefinitions.Clear();
			SlotIndex = 0;
			for (int i = 0; i < structureNumber; i++)
			{
				MosaicPanel.RowDefinitions.Add(new RowDefinition()
				{
					Height = new GridLength(itemDimentionCalculatedValue)
				});
			}
			for (int i = 0; i < (itemsCount / structureNumber); i++)
			{
				addStructure();
			}
		}

		/// <summary>
		/// The item is placed only if no stored span answers StrictlyUpperContains for this cell.
		/// The returned count grows by one only when an item was placed, so an unchanged value
		/// shows the cell was skipped.
		/// </summary>
		protected override int SetItemIntoGrid(Action addStructure, int itemPlacedCount,
									int currentColumn, int currentRow,
									MosaicPanel.SpanSynchronizer spanCandidate)
		{
			if (!(from s in SpanStore where s.StrictlyUpperContains(currentColumn, currentRow) select s).Any())
			{
				// Adds columns until the item's whole column span fits inside the grid.
				while ((currentColumn + spanCandidate.ColumnSpanSize > MosaicPanel.ColumnDefinitions.Count))
				{
					addStructure();
				}
				// Children are taken in order, so the placed count is also the index of the next
				// child.
				var item = MosaicPanel.Children[itemPlacedCount] as FrameworkElement;
				Grid.SetRow(item, currentRow);
				Grid.SetColumn(item, currentColumn);
				Grid.SetRowSpan(item, spanCandidate.RowSpanSize);
				Grid.SetColumnSpan(item, spanCandidate.ColumnSpanSize);
				itemPlacedCount++;
			}
			return itemPlacedCount;
		}

		protected override void InitPosition(int structureNumber, ref int currentColumn, ref int currentRow)
		{
			currentColumn = (SlotIndex / structureNumber);
			currentRow = SlotIndex % structureNumber;
		}

		/// <summary>
		/// A MaxWidth that is not positive, including NaN, means no limit. Otherwise the column
		/// fits if its right edge stays within MaxWidth, e.g. a size of 150 with MaxWidth 600
		/// allows column 3 (600) but not column 4 (750).
		/// </summary>
		protected override bool EnsureContainerSize(int itemPlacedCount, int currentColumn, int currentRow)
		{
			if (!(MosaicPanel.MaxWidth > 0))
			{
				// We don't have a size constraint
				return true;
			}

			return (currentColumn + 1) * MosaicPanel.FixedItemSizeValue <= MosaicPanel.MaxWidth;
		}

		protected override void EnsureRowSpan(int structureNumber, int maxRatio, int itemsCount, int itemPlacedCount,
											  int currentColumn, int currentRow,
											  MosaicPanel.SpanSynchronizer spanCandidate)
		{
			// Counts the rows the span would run past the last row, e.g. 3 rows, current row 2 and
			// span 2: (2 + 2 - 1) - 2 = 1, so the span drops to 1, and it never goes below 1.
			var recoverage = (currentRow + spanCandidate.RowSpanSize - 1) - (structureNumber - 1);
			if (recoverage > 0)
			{
				spanCandidate.RowSpanSize = spanCandidate.RowSpanSize - recoverage;
				if (spanCandidate.RowSpanSize <= 0)
				{
					spanCandidate.RowSpanSize = 1;
				}
				EnsureSpanCandidateRatio(maxRatio, spanCandidate, false);

			}
		}

		protected override void EnsureColumnSpan(int structureNumber, int maxRatio, int itemsCount, int itemPlacedCount, int currentColumn, int currentRow, MosaicPanel.SpanSynchronizer spanCandidate)
		{
			// Forces a column span of 1 in two cases: on the last of the initial columns when
			// fewer items remain than free rows in that column, or when the span's last column
			// would break MaxWidth.
			if (
				(((currentColumn == (((itemsCount) / structureNumber) - 1))
				&&
				(itemsCount - itemPlacedCount < structureNumber - currentRow))
				 || !EnsureContainerSize(itemPlacedCount, currentColumn + spanCandidate.ColumnSpanSize - 1, currentRow)))
			{

				spanCandidate.ColumnSpanSize = 1;
				// After the column span becomes 1, a row span too far from it is reset, e.g.
				// maxRatio 1 with row span 3 gives |1 - 3| = 2, so the row span becomes 1.
				if (Math.Abs(spanCandidate.ColumnSpanSize - spanCandidate.RowSpanSize) > maxRatio)
				{
					spanCandidate.RowSpanSize = 1;
				}
			}
		}
	}
}
