namespace velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies.Mosaic
{
	/// <summary>
	/// The number of cells an item expects to span on each axis; across the wrapping axis it may
	/// shrink down to <see cref="WrappingAxisMinLength"/> to fit in the space left on a line.
	/// </summary>
	public class CellSize
	{
		public int WrappingAxisLength { get; set; }

		public int ScrollingAxisLength { get; set; }

		public int? WrappingAxisMinLength { get; set; }
	}
}
