namespace velneNex.Umbrella.Views.Controls.Mosaic
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Windows.Foundation;
	using Windows.UI.Xaml;
	using Windows.UI.Xaml.Controls;

	/// <summary>
	/// The vertical placement of a <see cref="MosaicPanel"/>: a fixed number of columns, filled
	/// row after row, rows being added as the items need them (the horizontal placement turned
	/// a quarter).
	/// </summary>
	public class VerticalMosaicPanelUpdatePlacementLayout : MosaicPanelUpdatePlacementLayoutBase, IMosaicPanelPlacementLayout
	{
		public VerticalMosaicPanelUpdatePlacementLayout(MosaicPanel mosaicPanel) : base(mosaicPanel)
		{
		}

		protected override double GetItemDimentionCalculatedValue(int structureNumber, Size availableSize)
		{
			return Math.Ceiling(GetAvailableWidth(structureNumber, availableSize) / structureNumber);
		}

		protected override int GetMaximumRowsOrColumns(int structureNumber, int itemFixedDimentionValue, Size availableSize)
		{
			// Only columns of the fixed width that fit entirely are counted.
			return (int)Math.Floor(GetAvailableWidth(structureNumber, availableSize) / itemFixedDimentionValue);
		}

		/// <summary>
		/// The width of the control, or else of the window without the side margins and a 12-unit
		/// gap between each pair of columns.
		/// </summary>
		private double GetAvailableWidth(int structureNumber, Size availableSize)
		{
			if (MosaicPanel.UseControlSize)
			{
				return availableSize.Width;
			}

			return Window.Current.Bounds.Width
				- MosaicPanel.AbsoluteLeftMargin
				- MosaicPanel.AbsoluteRightMargin
				- (structureNumber - 1) * 12;
		}

		protected override Action GetHowToAddStructure(int itemFixedDimentionValue, double itemDimentionCalculatedValue)
		{
			return () =>
			{
				// A UnitRatio of -1 means rows take the fixed item size instead of the calculated
				// size scaled by the ratio.
				var height = MosaicPanel.UnitRatio == -1
					? itemFixedDimentionValue
					: Math.Ceiling(itemDimentionCalculatedValue * MosaicPanel.UnitRatio);

				MosaicPanel.RowDefinitions.Add(new RowDefinition()
				{
					Height = new GridLength(height)
				});
			};
		}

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
				MosaicPanel.ColumnDefinitions.Add(new ColumnDefinition()
				{
					Width = new GridLength(itemDimentionCalculatedValue)
				});
			}
			// Starts with the rows that full lines of items need; more are added while placing.
			for (int i = 0; i < (itemsCount / structureNumber); i++)
			{
				addStructure();
			}
		}

		protected override int SetItemIntoGrid(Action addStructure, int itemPlacedCount,
									int currentColumn, int currentRow,
									MosaicPanel.SpanSynchronizer spanCandidate)
		{
			// A slot already covered by an earlier span is skipped without advancing the placed
			// count.
			if (!SpanStore.Any(s => s.StrictlyUpperContains(currentColumn, currentRow)))
			{
				// Rows are appended until the item's row span fits inside the grid.
				while (currentRow + spanCandidate.RowSpanSize > MosaicPanel.RowDefinitions.Count)
				{
					addStructure();
				}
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
			// Slots are filled row by row: with 3 columns, slot 7 is row 2, column 1.
			currentRow = SlotIndex / structureNumber;
			currentColumn = SlotIndex % structureNumber;
		}

		protected override bool EnsureContainerSize(int itemPlacedCount, int currentColumn, int currentRow)
		{
			if (!(MosaicPanel.MaxHeight > 0) || double.IsInfinity(MosaicPanel.MaxHeight))
			{
				// We don't have a size constraint
				return true;
			}

			return (currentRow + 1) * MosaicPanel.FixedItemSizeValue <= MosaicPanel.MaxHeight;
		}

		protected override void EnsureRowSpan(int structureNumber, int maxRatio, int itemsCount, int itemPlacedCount,
											  int currentColumn, int currentRow,
											  MosaicPanel.SpanSynchronizer spanCandidate)
		{
			// Limits the span to one row in the last full row when too few items remain to fill
			// its columns, or when the span would go beyond MaxHeight.
			if (((currentRow == ((itemsCount / structureNumber) - 1))
				&& (itemsCount - itemPlacedCount < structureNumber - currentColumn))
				|| !EnsureContainerSize(itemPlacedCount, currentColumn, currentRow + spanCandidate.RowSpanSize - 1))
			{
				spanCandidate.RowSpanSize = 1;
				if (Math.Abs(spanCandidate.ColumnSpanSize - spanCandidate.RowSpanSize) > maxRatio)
				{
					spanCandidate.ColumnSpanSize = 1;
				}
			}
		}

		protected override void EnsureColumnSpan(int structureNumber, int maxRatio, int itemsCount, int itemPlacedCount, int currentColumn, int currentRow, MosaicPanel.SpanSynchronizer spanCandidate)
		{
			// The number of columns that a span starting at currentColumn would run past the last
			// column; the span is cut by that amount but never below 1.
			var recoverage = (currentColumn + spanCandidate.ColumnSpanSize - 1) - (structureNumber - 1);
			if (recoverage > 0)
			{
				spanCandidate.ColumnSpanSize = Math.Max(1, spanCandidate.ColumnSpanSize - recoverage);
				EnsureSpanCandidateRatio(maxRatio, spanCandidate, true);
			}
		}
	}
}
