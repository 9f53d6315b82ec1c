// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Controls
{
	public sealed class RowDefinition : DependencyObject
	{
		public static DependencyProperty HeightProperty { get; } = DependencyProperty.Register("Height", typeof(GridLength), typeof(RowDefinition), new PropertyMetadata(new GridLength(1, GridUnitType.Star)));

		public GridLength Height { get => (GridLength)GetValue(HeightProperty); set => SetValue(HeightProperty, value); }

		/// <summary>
		/// A plain property here, not a dependency property as on the platform.
		/// </summary>
		public double MinHeight { get; set; }

		public double MaxHeight { get; set; } = double.PositiveInfinity;

		public double ActualHeight { get; internal set; }
	}
}
