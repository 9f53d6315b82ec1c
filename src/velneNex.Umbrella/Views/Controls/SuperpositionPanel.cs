using System;
using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace velneNex.Umbrella.Views.Controls
{
	/// <summary>
	/// A panel whose children are all laid out over one another, on the whole panel: it is as
	/// large as its largest child.
	/// </summary>
	public class SuperpositionPanel : Panel
	{
		protected override Size MeasureOverride(Size availableSize)
		{
			var desired = new Size(0, 0);
			foreach (var child in Children)
			{
				child.Measure(availableSize);
				desired = new Size(Math.Max(desired.Width, child.DesiredSize.Width), Math.Max(desired.Height, child.DesiredSize.Height));
			}
			return desired;
		}

		protected override Size ArrangeOverride(Size finalSize)
		{
			var bounds = new Rect(0, 0, finalSize.Width, finalSize.Height);
			foreach (var child in Children)
			{
				child.Arrange(bounds);
			}
			return finalSize;
		}
	}
}
