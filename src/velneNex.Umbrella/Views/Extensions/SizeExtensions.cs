using System;
using Windows.Foundation;
using Windows.UI.Xaml.Controls;

namespace velneNex.Umbrella.Views.Extensions
{
	/// <summary>
	/// Helpers for the sizes of stacked elements.
	/// </summary>
	public static class SizeExtensions
	{
		/// <summary>
		/// The size of two elements stacked along the orientation: the lengths add up along it, and
		/// the larger one is kept across it.
		/// </summary>
		public static Size AddOriented(this Size size, Size other, Orientation orientation)
		{
			return orientation == Orientation.Vertical
				? new Size(Math.Max(size.Width, other.Width), size.Height + other.Height)
				: new Size(size.Width + other.Width, Math.Max(size.Height, other.Height));
		}
	}
}
