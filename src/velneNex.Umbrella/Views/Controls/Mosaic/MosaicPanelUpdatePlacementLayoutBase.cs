namespace velneNex.Umbrella.Views.Controls.Mosaic
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Windows.Foundation;

	/// <summary>
	/// Places the children of a <see cref="MosaicPanel"/> in its grid, slot after slot, giving each
	/// one the row and column spans of the layout definition of its index. The grid has a fixed
	/// number of rows (or columns) across the orientation, and grows along it; the derived
	/// classes say how, for their orientation.
	/// </summary>
	public abstract class MosaicPanelUpdatePlacementLayoutBase
	{
		protected MosaicPanelUpdatePlacementLayoutBase(MosaicPanel mosaicPanel)
		{
			MosaicPanel = mosaicPanel ?? throw new ArgumentNullException(nameof(mosaicPanel));
			SpanStore = new List<MosaicPanel.SpanSynchronizer>();
		}

		protected MosaicPanel MosaicPanel { get; }

		/// <summary>
		/// The spans placed so far (tiles of more than one cell).
		/// </summary>
		protected List<MosaicPanel.SpanSynchronizer> SpanStore { get; set; }

		/// <summary>
		/// The index of the next slot of the grid to fill.
		/// </summary>
		protected int SlotIndex { get; set; }

		public void UpdatePlacementLayout(Size availableSize, int startIndex = 0)
		{
			var itemsCount = MosaicPanel.Children.Count;
			if (MosaicPanel.TakeItemsCount >= 0)
			{
				itemsCount = Math.Min(itemsCount, MosaicPanel.TakeItemsCount);
			}

			var fixedItemSize = MosaicPanel.FixedItemSizeValue;
			var structureNumber = MosaicPanel.MaximumRowsOrColumns > 0
				? MosaicPanel.MaximumRowsOrColumns
				: Math.Max(1, GetMaximumRowsOrColumns(1, fixedItemSize, availableSize));

			var itemDimension = GetItemDimentionCalculatedValue(structureNumber, availableSize);
			var addStructure = GetHowToAddStructure(fixedItemSize, itemDimension);

			InitGridStructure(startIndex, structureNumber, itemsCount, itemDimension, addStructure);

			var maxRatio = MosaicPanel.MaxItemRatio;
			var itemPlacedCount = startIndex;
			// Every slot holds at most one item, and spans cover at most MaxRowSpan x MaxColumnSpan
			// slots, so this bound is never reached by a layout that progresses.
			var maxSlots = (itemsCount + 1) * Math.Max(1, MosaicPanel.MaxRowSpan) * Math.Max(1, MosaicPanel.MaxColumnSpan) * structureNumber;

			while (itemPlacedCount < itemsCount && SlotIndex < maxSlots)
			{
				int currentColumn = 0, currentRow = 0;
				InitPosition(structureNumber, ref currentColumn, ref currentRow);

				if (!EnsureContainerSize(itemPlacedCount, currentColumn, currentRow))
				{
					break;
				}

				var spanCandidate = GetSpanCandidate(itemPlacedCount, currentColumn, currentRow);

				EnsureRowSpan(structureNumber, maxRatio, itemsCount, itemPlacedCount, currentColumn, currentRow, spanCandidate);
				EnsureColumnSpan(structureNumber, maxRatio, itemsCount, itemPlacedCount, currentColumn, currentRow, spanCandidate);

				// A span that would cover a tile already placed becomes a single cell.
				if (!MosaicPanel.IsSpanCanTouchAnother && SpanStore.Any(s => s.StrictlyUpperIntersect(spanCandidate)))
				{
					spanCandidate.RowSpanSize = 1;
					spanCandidate.ColumnSpanSize = 1;
				}

				var placedBefore = itemPlacedCount;
				itemPlacedCount = SetItemIntoGrid(addStructure, itemPlacedCount, currentColumn, currentRow, spanCandidate);

				if (itemPlacedCount > placedBefore && spanCandidate.IsSpan())
				{
					SpanStore.Add(spanCandidate);
				}

				SlotIndex++;
			}
		}

		/// <summary>
		/// The spans of the item: those of the layout definition of its index (the definitions
		/// repeat), within the maximum spans of the panel, or a single cell without definitions.
		/// </summary>
		private MosaicPanel.SpanSynchronizer GetSpanCandidate(int itemIndex, int currentColumn, int currentRow)
		{
			var definitions = MosaicPanel.LayoutDefinitions;
			var definition = definitions != null && definitions.Count > 0 ? definitions[itemIndex % definitions.Count] : null;

			var candidate = new MosaicPanel.SpanSynchronizer
			{
				ColumnSpanIndex = currentColumn,
				RowSpanIndex = currentRow,
				RowSpanSize = Math.Max(1, Math.Min(definition?.RowSpan ?? 1, Math.Max(1, MosaicPanel.MaxRowSpan))),
				ColumnSpanSize = Math.Max(1, Math.Min(definition?.ColumnSpan ?? 1, Math.Max(1, MosaicPanel.MaxColumnSpan))),
				DataTemplate = definition?.DataTemplate,
			};

			EnsureSpanCandidateRatio(MosaicPanel.MaxItemRatio, candidate, true);

			return candidate;
		}

		/// <summary>
		/// Keeps the spans of a tile within the ratio: when they differ by more than it, the row
		/// span (or the column span) is brought closer to the other one.
		/// </summary>
		protected void EnsureSpanCandidateRatio(int maxRatio, MosaicPanel.SpanSynchronizer spanCandidate, bool adjustRowSpan)
		{
			if (maxRatio <= 0)
			{
				return;
			}

			if (Math.Abs(spanCandidate.ColumnSpanSize - spanCandidate.RowSpanSize) > maxRatio)
			{
				if (adjustRowSpan)
				{
					spanCandidate.RowSpanSize = spanCandidate.RowSpanSize > spanCandidate.ColumnSpanSize
						? spanCandidate.ColumnSpanSize + maxRatio
						: Math.Max(1, spanCandidate.ColumnSpanSize - maxRatio);
				}
				else
				{
					spanCandidate.ColumnSpanSize = spanCandidate.ColumnSpanSize > spanCandidate.RowSpanSize
						? spanCandidate.RowSpanSize + maxRatio
						: Math.Max(1, spanCandidate.RowSpanSize - maxRatio);
				}
			}
		}

		protected abstract double GetItemDimentionCalculatedValue(int structureNumber, Size availableSize);

		protected abstract int GetMaximumRowsOrColumns(int structureNumber, int itemFixedDimentionValue, Size availableSize);

		protected abstract Action GetHowToAddStructure(int itemFixedDimentionValue, double itemDimentionCalculatedValue);

		protected abstract void InitGridStructure(int startIndex, int structureNumber, int itemsCount, double itemDimentionCalculatedValue, Action addStructure);

		protected abstract int SetItemIntoGrid(Action addStructure, int itemPlacedCount, int currentColumn, int currentRow, MosaicPanel.SpanSynchronizer spanCandidate);

		protected abstract void InitPosition(int structureNumber, ref int currentColumn, ref int currentRow);

		protected abstract bool EnsureContainerSize(int itemPlacedCount, int currentColumn, int currentRow);

		protected abstract void EnsureRowSpan(int structureNumber, int maxRatio, int itemsCount, int itemPlacedCount, int currentColumn, int currentRow, MosaicPanel.SpanSynchronizer spanCandidate);

		protected abstract void EnsureColumnSpan(int structureNumber, int maxRatio, int itemsCount, int itemPlacedCount, int currentColumn, int currentRow, MosaicPanel.SpanSynchronizer spanCandidate);
	}
}
