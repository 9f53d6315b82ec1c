using System.Collections.Generic;
using System.Linq;
using velneNex.Umbrella.Views.Controls.VirtualizingPanel;
using velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies;
using velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies.Utils;
using Windows.Foundation;
using Xunit;

namespace Solridex.Tests.Framework
{
	/// <summary>
	/// The virtualizing panel's strategies (part 009): a first layout pass before the panel has a
	/// size, and rendering after the item list changed or was scrolled.
	/// </summary>
	public class VirtualizingStrategyTests
	{
		/// <summary>
		/// The panel's first estimate comes with a zero viewport: the mosaic is not configured yet
		/// and estimates nothing, instead of failing on its missing positions.
		/// </summary>
		[Fact]
		public void Mosaic_FirstEstimateWithZeroViewport_IsEmpty()
		{
			var strategy = new MosaicStrategy();
			strategy.Init(null, new List<VirtualizedItem> { new VirtualizedItem("a") });

			Assert.Equal(new Size(), strategy.EstimateTotalSize(new Size(0, 0)));
		}

		/// <summary>
		/// Ten rows of 10 shown from row 5; the list then shrinks to two rows: the render starts
		/// again from the rows that remain.
		/// </summary>
		[Fact]
		public void RenderRelative_AfterTheListShrank_ShowsTheRowsLeft()
		{
			var shown = Render(new Rect(0, 50, 10, 50), Rows(10), RenderingOperationExtensions.RelativeRenderingPosition.Zero);

			var after = Render(new Rect(0, 0, 10, 50), Rows(2), shown);

			Assert.Equal((0, 1), (after.From, after.To));
		}

		/// <summary>
		/// Scrolled by half a row: the rows cut by the top and bottom edges are shown too.
		/// </summary>
		[Fact]
		public void RenderRelative_ScrolledByHalfARow_ShowsTheRowsOnTheEdges()
		{
			var shown = Render(new Rect(0, 15, 10, 20), Rows(10), RenderingOperationExtensions.RelativeRenderingPosition.Zero);

			Assert.Equal((1, 3), (shown.From, shown.To));
		}

		private static List<VirtualizedItem> Rows(int count) =>
			Enumerable.Range(0, count).Select(i => new VirtualizedItem(i.ToString())).ToList();

		/// <summary>Rows of 10 one under the other, rendered in <paramref name="zone"/> from the range shown last.</summary>
		private static RenderingOperationExtensions.RelativeRenderingPosition Render(Rect zone, List<VirtualizedItem> rows, RenderingOperationExtensions.RelativeRenderingPosition from) =>
			new RenderingOperation(zone).RenderRelative(from, rows, (i, item) => new Rect(0, i * 10, 10, 10));
	}
}
