/*
 * Pairs a source item with the UI element that displays it, if it has one, and remembers the size
 * that element was last measured with. This lets Arrange skip measuring again when the arranged
 * size matches.
 */
using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Automation;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Views.Extensions;

namespace velneNex.Umbrella.Views.Controls.VirtualizingPanel
{
	public class VirtualizedItem
	{
		public VirtualizedItem(object value)
		{
			Value = value;
		}

		private UIElement _container;
		public UIElement Container
		{
			get { return _container; }
			set
			{
				if (_container != value)
				{
					_container = value;
					// A new container has not been measured yet, so clearing the size makes the
					// next Arrange measure it.
					_measuredSize = Size.Empty;
				}
			}
		}

		private Size _measuredSize = Size.Empty;

		public object Value { get; internal set; }

		/// <summary>
		/// Returns null when no container is assigned, so callers can tell that case apart from a
		/// real desired size.
		/// </summary>
		public Size? Measure(Size targetSize)
		{
			if (Container != null)
			{
				Container.Measure(targetSize);
				_measuredSize = targetSize;

				return Container.DesiredSize;
			}

			return null;
		}

		internal void Arrange(Rect finalRect)
		{
			if (Container == null)
			{
				this.Log().Error("Should not arrange an item which doesn't have container");
				return;
			}

			// The element is measured again only when the final size differs from the size it was
			// last measured with.
			var targetSize = finalRect.ToSize();
			if (!_measuredSize.IsSimilarTo(targetSize))
			{
				Measure(targetSize);
			}

			Container.Arrange(finalRect);
		}
	}
}
