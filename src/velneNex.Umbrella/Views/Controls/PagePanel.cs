namespace velneNex.Umbrella.Views.Controls
{
	using System;
	using Windows.Foundation;
	using Windows.UI.Xaml;
	using Windows.UI.Xaml.Controls;

	/// <summary>
	/// A panel of pages laid one after the other along its orientation, each page being the size
	/// of the element that hosts the panel (its parent, typically a scroll viewer). Derived panels
	/// measure with both the available size and that page size.
	/// </summary>
	public class PagePanel : Panel
	{
		public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register(
			"Orientation", typeof(Orientation), typeof(PagePanel), new PropertyMetadata(Orientation.Horizontal, OnLayoutPropertyChanged));

		/// <summary>
		/// Gets or sets the direction the pages follow one another in.
		/// </summary>
		public Orientation Orientation
		{
			get { return (Orientation)GetValue(OrientationProperty); }
			set { SetValue(OrientationProperty, value); }
		}

		public static readonly DependencyProperty PositionProperty = DependencyProperty.Register(
			"Position", typeof(double), typeof(PagePanel), new PropertyMetadata(0d));

		/// <summary>
		/// Gets or sets the reading position, in pages (1.5 is the middle of the second page).
		/// </summary>
		public double Position
		{
			get { return (double)GetValue(PositionProperty); }
			set { SetValue(PositionProperty, value); }
		}

		public static readonly DependencyProperty IsTappedProperty = DependencyProperty.Register(
			"IsTapped", typeof(bool), typeof(PagePanel), new PropertyMetadata(false));

		/// <summary>
		/// Gets or sets whether the panel was tapped outside its paging areas.
		/// </summary>
		public bool IsTapped
		{
			get { return (bool)GetValue(IsTappedProperty); }
			set { SetValue(IsTappedProperty, value); }
		}

		public static readonly DependencyProperty TapPagingAreaProperty = DependencyProperty.Register(
			"TapPagingArea", typeof(double), typeof(PagePanel), new PropertyMetadata(0d));

		/// <summary>
		/// Gets or sets the share of a page, on each side, where a tap turns the page.
		/// </summary>
		public double TapPagingArea
		{
			get { return (double)GetValue(TapPagingAreaProperty); }
			set { SetValue(TapPagingAreaProperty, value); }
		}

		public static readonly DependencyProperty IsSnappingVerticallyProperty = DependencyProperty.Register(
			"IsSnappingVertically", typeof(bool), typeof(PagePanel), new PropertyMetadata(true, OnLayoutPropertyChanged));

		/// <summary>
		/// Gets or sets whether, in vertical orientation, the scrolling stops on page boundaries.
		/// </summary>
		public bool IsSnappingVertically
		{
			get { return (bool)GetValue(IsSnappingVerticallyProperty); }
			set { SetValue(IsSnappingVerticallyProperty, value); }
		}

		/// <summary>
		/// Page boundaries are regular snap points, along the orientation only.
		/// </summary>
		public bool AreHorizontalSnapPointsRegular => Orientation == Orientation.Horizontal;

		public bool AreVerticalSnapPointsRegular => Orientation == Orientation.Vertical && IsSnappingVertically;

		protected override Size MeasureOverride(Size availableSize)
		{
			return MeasureOverride(availableSize, GetPageSize(availableSize));
		}

		/// <summary>
		/// Measures the pages: each one is measured with the page size (unless
		/// <paramref name="canSkipMeasureChildren"/>, when the derived panel already did), and the
		/// panel is as long as its pages together.
		/// </summary>
		/// <param name="availableSize">The available size given by the parent.</param>
		/// <param name="parentSize">The size of one page: the size of the parent.</param>
		/// <param name="canSkipMeasureChildren">True when the children are already measured.</param>
		protected virtual Size MeasureOverride(Size availableSize, Size parentSize, bool canSkipMeasureChildren = false)
		{
			var vertical = Orientation == Orientation.Vertical;
			double along = 0, across = 0;

			foreach (var child in Children)
			{
				if (!canSkipMeasureChildren)
				{
					child.Measure(parentSize);
				}

				var size = child.DesiredSize;
				along += vertical ? size.Height : size.Width;
				across = Math.Max(across, vertical ? size.Width : size.Height);
			}

			return vertical ? new Size(across, along) : new Size(along, across);
		}

		protected override Size ArrangeOverride(Size finalSize)
		{
			var vertical = Orientation == Orientation.Vertical;
			var offset = 0d;

			foreach (var child in Children)
			{
				var size = child.DesiredSize;
				child.Arrange(vertical
					? new Rect(0, offset, finalSize.Width, size.Height)
					: new Rect(offset, 0, size.Width, finalSize.Height));
				offset += vertical ? size.Height : size.Width;
			}

			return finalSize;
		}

		/// <summary>
		/// The size of the parent, or the available size where the parent has no size yet; an
		/// infinite length (the scrolling one) counts as none.
		/// </summary>
		private Size GetPageSize(Size availableSize)
		{
			var parent = Parent as FrameworkElement;
			var width = parent != null && parent.ActualWidth > 0 ? parent.ActualWidth : availableSize.Width;
			var height = parent != null && parent.ActualHeight > 0 ? parent.ActualHeight : availableSize.Height;

			return new Size(double.IsInfinity(width) ? 0 : width, double.IsInfinity(height) ? 0 : height);
		}

		private static void OnLayoutPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			(d as PagePanel)?.InvalidateMeasure();
		}
	}
}
