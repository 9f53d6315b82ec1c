// Part of the stand-in for the Windows Runtime.
using System;
using System.Linq;
using Windows.Foundation;

namespace Windows.UI.Xaml.Controls
{
	/// <summary>
	/// Shows a part of its content: the content is measured without limit in the scrollable directions,
	/// the extent is its size, the viewport is the scroll viewer's own size; ChangeView and the ScrollTo
	/// methods move the offsets (clamped) and raise ViewChanging/ViewChanged.
	/// </summary>
	public sealed class ScrollViewer : ContentControl
	{
		public ScrollViewer()
		{
		}

		public static DependencyProperty HorizontalScrollModeProperty { get; } = DependencyProperty.RegisterAttached("HorizontalScrollMode", typeof(ScrollMode), typeof(ScrollViewer), new PropertyMetadata(ScrollMode.Disabled));
		public static DependencyProperty VerticalScrollModeProperty { get; } = DependencyProperty.RegisterAttached("VerticalScrollMode", typeof(ScrollMode), typeof(ScrollViewer), new PropertyMetadata(ScrollMode.Enabled));
		public static DependencyProperty HorizontalScrollBarVisibilityProperty { get; } = DependencyProperty.RegisterAttached("HorizontalScrollBarVisibility", typeof(ScrollBarVisibility), typeof(ScrollViewer), new PropertyMetadata(ScrollBarVisibility.Disabled));
		public static DependencyProperty VerticalScrollBarVisibilityProperty { get; } = DependencyProperty.RegisterAttached("VerticalScrollBarVisibility", typeof(ScrollBarVisibility), typeof(ScrollViewer), new PropertyMetadata(ScrollBarVisibility.Visible));
		public static DependencyProperty HorizontalSnapPointsTypeProperty { get; } = DependencyProperty.Register("HorizontalSnapPointsType", typeof(SnapPointsType), typeof(ScrollViewer), new PropertyMetadata(SnapPointsType.None));
		public static DependencyProperty VerticalSnapPointsTypeProperty { get; } = DependencyProperty.Register("VerticalSnapPointsType", typeof(SnapPointsType), typeof(ScrollViewer), new PropertyMetadata(SnapPointsType.None));
		public static DependencyProperty ZoomModeProperty { get; } = DependencyProperty.RegisterAttached("ZoomMode", typeof(ZoomMode), typeof(ScrollViewer), new PropertyMetadata(ZoomMode.Disabled));
		public static DependencyProperty MinZoomFactorProperty { get; } = DependencyProperty.Register("MinZoomFactor", typeof(float), typeof(ScrollViewer), new PropertyMetadata(0.1f));
		public static DependencyProperty MaxZoomFactorProperty { get; } = DependencyProperty.Register("MaxZoomFactor", typeof(float), typeof(ScrollViewer), new PropertyMetadata(10f));
		public static DependencyProperty HorizontalOffsetProperty { get; } = DependencyProperty.Register("HorizontalOffset", typeof(double), typeof(ScrollViewer), new PropertyMetadata(0.0));
		public static DependencyProperty VerticalOffsetProperty { get; } = DependencyProperty.Register("VerticalOffset", typeof(double), typeof(ScrollViewer), new PropertyMetadata(0.0));
		public static DependencyProperty ZoomFactorProperty { get; } = DependencyProperty.Register("ZoomFactor", typeof(float), typeof(ScrollViewer), new PropertyMetadata(1f));

		public ScrollMode HorizontalScrollMode { get => (ScrollMode)GetValue(HorizontalScrollModeProperty); set => SetValue(HorizontalScrollModeProperty, value); }
		public ScrollMode VerticalScrollMode { get => (ScrollMode)GetValue(VerticalScrollModeProperty); set => SetValue(VerticalScrollModeProperty, value); }
		public ScrollBarVisibility HorizontalScrollBarVisibility { get => (ScrollBarVisibility)GetValue(HorizontalScrollBarVisibilityProperty); set => SetValue(HorizontalScrollBarVisibilityProperty, value); }
		public ScrollBarVisibility VerticalScrollBarVisibility { get => (ScrollBarVisibility)GetValue(VerticalScrollBarVisibilityProperty); set => SetValue(VerticalScrollBarVisibilityProperty, value); }
		public SnapPointsType HorizontalSnapPointsType { get => (SnapPointsType)GetValue(HorizontalSnapPointsTypeProperty); set => SetValue(HorizontalSnapPointsTypeProperty, value); }
		public SnapPointsType VerticalSnapPointsType { get => (SnapPointsType)GetValue(VerticalSnapPointsTypeProperty); set => SetValue(VerticalSnapPointsTypeProperty, value); }
		public ZoomMode ZoomMode { get => (ZoomMode)GetValue(ZoomModeProperty); set => SetValue(ZoomModeProperty, value); }
		public float MinZoomFactor { get => (float)GetValue(MinZoomFactorProperty); set => SetValue(MinZoomFactorProperty, value); }
		public float MaxZoomFactor { get => (float)GetValue(MaxZoomFactorProperty); set => SetValue(MaxZoomFactorProperty, value); }

		public double HorizontalOffset => (double)GetValue(HorizontalOffsetProperty);
		public double VerticalOffset => (double)GetValue(VerticalOffsetProperty);
		public float ZoomFactor => (float)GetValue(ZoomFactorProperty);

		public double ExtentWidth { get; private set; }
		public double ExtentHeight { get; private set; }
		public double ViewportWidth => ActualWidth;
		public double ViewportHeight => ActualHeight;
		public double ScrollableWidth => Math.Max(0, ExtentWidth - ViewportWidth);
		public double ScrollableHeight => Math.Max(0, ExtentHeight - ViewportHeight);

		public event EventHandler<ScrollViewerViewChangingEventArgs> ViewChanging;

		public event EventHandler<ScrollViewerViewChangedEventArgs> ViewChanged;
		public static void SetHorizontalScrollMode(DependencyObject element, ScrollMode horizontalScrollMode) => element.SetValue(HorizontalScrollModeProperty, horizontalScrollMode);
		public static void SetVerticalScrollMode(DependencyObject element, ScrollMode verticalScrollMode) => element.SetValue(VerticalScrollModeProperty, verticalScrollMode);

		public bool ChangeView(double? horizontalOffset, double? verticalOffset, float? zoomFactor) => ChangeView(horizontalOffset, verticalOffset, zoomFactor, false);

		/// <summary>
		/// This stub ignores disableAnimation, applies the clamped offsets and zoom at once and
		/// always returns true, while the platform animates the change unless disableAnimation is
		/// true.
		/// </summary>
		public bool ChangeView(double? horizontalOffset, double? verticalOffset, float? zoomFactor, bool disableAnimation)
		{
			var h = Math.Max(0, Math.Min(ScrollableWidth, horizontalOffset ?? HorizontalOffset));
			var v = Math.Max(0, Math.Min(ScrollableHeight, verticalOffset ?? VerticalOffset));
			var z = Math.Max(MinZoomFactor, Math.Min(MaxZoomFactor, zoomFactor ?? ZoomFactor));
			ViewChanging?.Invoke(this, new ScrollViewerViewChangingEventArgs(h, v, z));
			SetValue(HorizontalOffsetProperty, h);
			SetValue(VerticalOffsetProperty, v);
			SetValue(ZoomFactorProperty, z);
			// ViewChanged is raised once and never with IsIntermediate true, unlike the platform,
			// which can raise intermediate changes while a view change is in progress.
			ViewChanged?.Invoke(this, new ScrollViewerViewChangedEventArgs(false));
			Window.ScheduleLayout(this);
			return true;
		}

		public void ScrollToHorizontalOffset(double offset) => ChangeView(offset, null, null, true);

		public void ScrollToVerticalOffset(double offset) => ChangeView(null, offset, null, true);

		public void ZoomToFactor(float factor) => ChangeView(null, null, factor, true);

		public void InvalidateScrollInfo() => Window.ScheduleLayout(this);

		/// <summary>
		/// ZoomFactor is stored, but neither measure nor arrange scales the content by it, unlike
		/// the platform, which draws the content zoomed.
		/// </summary>
		protected override Size MeasureOverride(Size availableSize)
		{
			var childAvailable = new Size(
				HorizontalScrollMode == ScrollMode.Disabled ? availableSize.Width : double.PositiveInfinity,
				VerticalScrollMode == ScrollMode.Disabled ? availableSize.Height : double.PositiveInfinity);
			double width = 0, height = 0;
			foreach (var child in GetChildElements())
			{
				child.Measure(childAvailable);
				width = Math.Max(width, child.DesiredSize.Width);
				height = Math.Max(height, child.DesiredSize.Height);
			}
			ExtentWidth = width;
			ExtentHeight = height;
			return new Size(Math.Min(width, availableSize.Width), Math.Min(height, availableSize.Height));
		}

		protected override Size ArrangeOverride(Size finalSize)
		{
			foreach (var child in GetChildElements())
			{
				child.Arrange(new Rect(-HorizontalOffset, -VerticalOffset, Math.Max(finalSize.Width, ExtentWidth), Math.Max(finalSize.Height, ExtentHeight)));
			}
			return finalSize;
		}
	}
}
