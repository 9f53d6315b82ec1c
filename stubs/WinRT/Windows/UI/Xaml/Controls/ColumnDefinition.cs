// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Controls
{
	public sealed class ColumnDefinition : DependencyObject
	{
		public static DependencyProperty WidthProperty { get; } = DependencyProperty.Register("Width", typeof(GridLength), typeof(ColumnDefinition), new PropertyMetadata(new GridLength(1, GridUnitType.Star)));

		public GridLength Width { get => (GridLength)GetValue(WidthProperty); set => SetValue(WidthProperty, value); }

		/// <summary>
		/// Plain properties in this stub; in the Windows Runtime these are dependency properties.
		/// </summary>
		public double MinWidth { get; set; }

		public double MaxWidth { get; set; } = double.PositiveInfinity;

		public double ActualWidth { get; internal set; }
	}
}
