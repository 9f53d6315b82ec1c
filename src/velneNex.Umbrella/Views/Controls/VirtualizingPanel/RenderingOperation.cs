using System.Collections.Generic;
using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Automation;
using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.Views.Controls.VirtualizingPanel
{
	/// <summary>
	/// One layout pass: the zone being simulated and the items placed in it with their final
	/// rectangles.
	/// </summary>
	public class RenderingOperation
	{
		public Rect SimulatedZone { get; set; }
		internal bool IsApplied { get; set; }

		// We use a Dictionary instead of a List, to speed up lookup (previously Elements.Contains which was at 8% CPU)
		private readonly Dictionary<VirtualizedItem, Rect> _visibleItems = new Dictionary<VirtualizedItem, Rect>();

		public RenderingOperation(Rect simulatedZone)
		{
			SimulatedZone = simulatedZone;
		}

		public void Show(VirtualizedItem item, Rect finalRect)
		{
			// Dictionary.Add throws if the same item is shown twice in one operation.
			_visibleItems.Add(item, finalRect);
		}

		internal Dictionary<VirtualizedItem, Rect> GetVisibleItems()
		{
			return _visibleItems;
		}
	}
}
