namespace velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies.Mosaic
{
	/// <summary>
	/// A block of cells of the mosaic grid: its first cell (index across the wrapping axis, and
	/// along the scrolling axis) and how many cells it spans on each axis.
	/// </summary>
	public class Cell
	{
		public Cell(int wrappingIndex, int scrollingIndex, int wrappingAxisLength, int scrollingAxisLength)
		{
			WrappingIndex = wrappingIndex;
			ScrollingIndex = scrollingIndex;
			WrappingAxisLength = wrappingAxisLength;
			ScrollingAxisLength = scrollingAxisLength;
		}

		public int WrappingIndex { get; }

		public int ScrollingIndex { get; }

		public int WrappingAxisLength { get; }

		public int ScrollingAxisLength { get; }

		public override bool Equals(object obj)
		{
			var other = obj as Cell;
			return other != null
				&& other.WrappingIndex == WrappingIndex
				&& other.ScrollingIndex == ScrollingIndex
				&& other.WrappingAxisLength == WrappingAxisLength
				&& other.ScrollingAxisLength == ScrollingAxisLength;
		}

		public override int GetHashCode()
			=> ((WrappingIndex * 397 ^ ScrollingIndex) * 397 ^ WrappingAxisLength) * 397 ^ ScrollingAxisLength;

		public override string ToString() => $"[{WrappingIndex},{ScrollingIndex} {WrappingAxisLength}x{ScrollingAxisLength}]";
	}
}
