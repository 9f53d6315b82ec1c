/*
 * Places its children side by side in equal-width slots, each as tall as the panel. Measuring
 * offers each child an equal share of the width and reports the tallest child's height. Arranging
 * lays the slots out left to right; unless HorizontalAlignment is Stretch, it narrows them to the
 * widest child and shifts the group.
 */
using System;
using System.Linq;
using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.Views.Controls
{
	public class HorizontalSplitPanel : Panel
	{
		protected override Size MeasureOverride(Size availableSize)
		{
			if (Children.Count == 0)
			{
				return new Size(0, 0);
			}

			// Each child is offered an equal share of the width, e.g. 300 across 3 children gives
			// 100 each.
			var itemSize = new Size(availableSize.Width/Children.Count, availableSize.Height);
			var w = availableSize.Width;
			var h = Children.Cast<UIElement>().Do(item => item.Measure(itemSize)).Max(item => item.DesiredSize.Height);

			// With unbounded width the panel asks for the widest child times the count, e.g.
			// widest 50 with 3 children gives 150.
			return new Size(double.IsInfinity(w) ? Children.Cast<UIElement>().Max(item => item.DesiredSize.Width) * Children.Count : w, h);
		}

		protected override Size ArrangeOverride(Size finalSize)
		{
			if (Children.Count == 0)
			{
				return new Size(0, 0);
			}

			var itemWidth = finalSize.Width / Children.Count;
			var totalOffset = 0.0;

			if (HorizontalAlignment != HorizontalAlignment.Stretch)
			{
				// Outside Stretch, slots shrink to the widest child, e.g. 300 wide, 3 children,
				// widest 60 gives 60 per slot.
				itemWidth = Math.Min(itemWidth, Children.Cast<UIElement>().Max(i => i.DesiredSize.Width));
			}

			switch (this.HorizontalAlignment)
			{
				case HorizontalAlignment.Center:
					// Continuing that example, the offset is (300 - 180) / 2 = 60; Left and
					// Stretch keep offset 0.
					totalOffset = (finalSize.Width - itemWidth*Children.Count)/2;
					break;
				case HorizontalAlignment.Right:
					totalOffset = finalSize.Width - itemWidth*Children.Count;
					break;
			}
			
			for (var i = 0; i < Children.Count; ++i)
			{
				Children[i].Arrange(new Rect(
					new Point((i*itemWidth) + totalOffset, 0),
					new Size(itemWidth, finalSize.Height)));
			}

			return finalSize;
		}
	}
}
