// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Foundation;

namespace Windows.UI.Xaml.Controls
{
	/// <summary>A panel that places each child at its attached Left/Top; it asks no room for itself.</summary>
	public class Canvas : Panel
	{
		public Canvas()
		{
		}

		public static DependencyProperty LeftProperty { get; } = DependencyProperty.RegisterAttached("Left", typeof(double), typeof(Canvas), new PropertyMetadata(0.0, OnPositionChanged));
		public static DependencyProperty TopProperty { get; } = DependencyProperty.RegisterAttached("Top", typeof(double), typeof(Canvas), new PropertyMetadata(0.0, OnPositionChanged));
		/// <summary>
		/// ZIndex is stored but nothing here orders children by it, unlike the Windows Runtime,
		/// where a higher ZIndex draws on top.
		/// </summary>
		public static DependencyProperty ZIndexProperty { get; } = DependencyProperty.RegisterAttached("ZIndex", typeof(int), typeof(Canvas), new PropertyMetadata(0));

		public static double GetLeft(UIElement element) => (double)element.GetValue(LeftProperty);
		public static void SetLeft(UIElement element, double length) => element.SetValue(LeftProperty, length);
		public static double GetTop(UIElement element) => (double)element.GetValue(TopProperty);
		public static void SetTop(UIElement element, double length) => element.SetValue(TopProperty, length);

		protected override Size MeasureOverride(Size availableSize)
		{
			foreach (var child in Children) child.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
			return new Size(0, 0);
		}

		protected override Size ArrangeOverride(Size finalSize)
		{
			foreach (var child in Children) child.Arrange(new Rect(GetLeft(child), GetTop(child), child.DesiredSize.Width, child.DesiredSize.Height));
			return finalSize;
		}

		private static void OnPositionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			if (d is UIElement element) Window.ScheduleLayout(element);
		}
	}
}
