namespace velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies.Mosaic
{
	/// <summary>
	/// The length of one cell of the mosaic on each axis, and the space between two cells.
	/// </summary>
	public class WrappedItemSize
	{
		public int WrappingAxisItemLength { get; set; }

		public int ScrollingAxisItemLength { get; set; }

		public double WrappingAxisInterElementSpace { get; set; }

		public double ScrollingAxisInterElementSpace { get; set; }
	}
}
