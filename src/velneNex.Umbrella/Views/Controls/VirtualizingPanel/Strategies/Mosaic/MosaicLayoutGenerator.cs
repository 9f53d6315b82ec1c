using System;
using System.Collections.Generic;
using System.Linq;
using Windows.Foundation;

namespace velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies.Mosaic
{
	/// <summary>
	/// Places the items of a mosaic one after the other in a grid of lines of cells: each item
	/// takes the first free block of cells of its size, line after line. The size of an item is
	/// its expected size if it has one, else one of the spanning definitions, chosen with their
	/// expected probabilities (the same item index always gets the same one), else one cell.
	/// When the constraints of a line list cells, the items of that line may only start on them
	/// and take their size.
	/// </summary>
	public class MosaicLayoutGenerator : IGridLayoutGenerator
	{
		private readonly int _itemsPerLine;
		private readonly Func<int, IList<Cell>> _getLineConstraints;
		private readonly Func<int, CellSize> _getExpectedSize;
		private readonly SpanningDefinition[] _spanningDefinitions;
		private readonly List<Cell> _cells = new List<Cell>();
		private readonly HashSet<long> _occupied = new HashSet<long>();
		private readonly Dictionary<int, IList<Cell>> _constraints = new Dictionary<int, IList<Cell>>();
		private Func<Cell, Rect> _measure;
		private int _firstLineWithFreeCell;

		public MosaicLayoutGenerator(int itemsPerLine, Func<int, IList<Cell>> getLineConstraints, Func<int, CellSize> getExpectedSize, SpanningDefinition[] spanningDefinitions)
		{
			_itemsPerLine = Math.Max(1, itemsPerLine);
			_getLineConstraints = getLineConstraints ?? (_ => new Cell[0]);
			_getExpectedSize = getExpectedSize ?? (_ => null);
			_spanningDefinitions = (spanningDefinitions ?? new SpanningDefinition[0])
				.Where(d => d != null && d.ExpectedProbability > 0)
				.ToArray();
		}

		public void SetCellMeasuringMethod(Func<Cell, Rect> cellMeasuringMethod)
		{
			_measure = cellMeasuringMethod;
		}

		public Rect GetPosition(int index)
		{
			if (_measure == null)
			{
				throw new InvalidOperationException("The cell measuring method must be set before positions are asked for.");
			}

			lock (_cells)
			{
				while (_cells.Count <= index)
				{
					_cells.Add(Place(_cells.Count));
				}

				return _measure(_cells[index]);
			}
		}

		private Cell Place(int index)
		{
			var expected = _getExpectedSize(index);
			var wrappingLength = Clamp(expected?.WrappingAxisLength ?? 0);
			var minWrappingLength = Clamp(expected?.WrappingAxisMinLength ?? wrappingLength);
			var scrollingLength = Math.Max(1, expected?.ScrollingAxisLength ?? 0);

			if (expected == null)
			{
				var spanning = ChooseSpanning(index);
				wrappingLength = minWrappingLength = Clamp(spanning?.WrappingAxisSpan ?? 1);
				scrollingLength = Math.Max(1, spanning?.ScrollingAxisSpan ?? 1);
			}

			for (var line = _firstLineWithFreeCell; ; line++)
			{
				var constraints = GetConstraints(line);
				if (constraints.Count > 0)
				{
					var constrained = constraints.FirstOrDefault(c => IsFree(c.WrappingIndex, line, c.WrappingAxisLength, c.ScrollingAxisLength));
					if (constrained != null)
					{
						return Occupy(new Cell(constrained.WrappingIndex, line, constrained.WrappingAxisLength, constrained.ScrollingAxisLength));
					}
					continue;
				}

				// The expected length first, then shorter ones down to the minimum.
				for (var length = wrappingLength; length >= minWrappingLength; length--)
				{
					for (var slot = 0; slot + length <= _itemsPerLine; slot++)
					{
						if (IsFree(slot, line, length, scrollingLength))
						{
							return Occupy(new Cell(slot, line, length, scrollingLength));
						}
					}
				}
			}
		}

		private SpanningDefinition ChooseSpanning(int index)
		{
			if (_spanningDefinitions.Length == 0)
			{
				return null;
			}

			// A value in [0, 1) that depends only on the index, so a layout is the same each time it is built.
			var draw = new Random(index).NextDouble() * Math.Max(1, _spanningDefinitions.Sum(d => d.ExpectedProbability));
			foreach (var definition in _spanningDefinitions)
			{
				draw -= definition.ExpectedProbability;
				if (draw < 0)
				{
					return definition;
				}
			}

			return null;
		}

		private IList<Cell> GetConstraints(int line)
		{
			if (!_constraints.TryGetValue(line, out var constraints))
			{
				constraints = _getLineConstraints(line) ?? new Cell[0];
				_constraints[line] = constraints;
			}
			return constraints;
		}

		private bool IsFree(int slot, int line, int wrappingLength, int scrollingLength)
		{
			if (slot < 0 || slot + wrappingLength > _itemsPerLine)
			{
				return false;
			}

			for (var s = line; s < line + scrollingLength; s++)
			{
				for (var w = slot; w < slot + wrappingLength; w++)
				{
					if (_occupied.Contains(Key(w, s)))
					{
						return false;
					}
				}
			}

			return true;
		}

		private Cell Occupy(Cell cell)
		{
			for (var s = cell.ScrollingIndex; s < cell.ScrollingIndex + cell.ScrollingAxisLength; s++)
			{
				for (var w = cell.WrappingIndex; w < cell.WrappingIndex + cell.WrappingAxisLength; w++)
				{
					_occupied.Add(Key(w, s));
				}
			}

			// Full lines are not scanned again.
			while (Enumerable.Range(0, _itemsPerLine).All(w => _occupied.Contains(Key(w, _firstLineWithFreeCell))))
			{
				_firstLineWithFreeCell++;
			}

			return cell;
		}

		private int Clamp(int wrappingLength) => Math.Min(_itemsPerLine, Math.Max(1, wrappingLength));

		private static long Key(int wrappingIndex, int scrollingIndex) => ((long)scrollingIndex << 32) | (uint)wrappingIndex;
	}
}
