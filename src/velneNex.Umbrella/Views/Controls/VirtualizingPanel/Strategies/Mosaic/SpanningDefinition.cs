namespace velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies.Mosaic
{
	/// <summary>
	/// A size of tile of the mosaic (in cells on each axis), with the share of the items that are
	/// expected to take it (between 0 and 1).
	/// </summary>
	public class SpanningDefinition
	{
		public int WrappingAxisSpan { get; set; }

		public int ScrollingAxisSpan { get; set; }

		public double ExpectedProbability { get; set; }
	}
}
