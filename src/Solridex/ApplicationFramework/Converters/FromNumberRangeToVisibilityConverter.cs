/*
 * Turns a bound int into Visibility by testing it against one inclusive range. The visible range
 * is used if either of its bounds was changed from its default; otherwise the collapsed range is
 * used if either of its bounds changed. With no range set, or a null value, the result is
 * Collapsed.
 */
using velneNex.Umbrella.Utilities;
using velneNex.Umbrella.Views.Converters;
using System;
using System.Diagnostics.CodeAnalysis;
using Windows.UI.Xaml;

namespace ApplicationFramework.Converters
{
	public class FromNumberRangeToVisibilityConverter : ConverterBase
	{
		public int MinVisibleValue { get; set; } = int.MinValue;

		public int MaxVisibleValue { get; set; } = int.MaxValue;

		public int MinCollapsedValue { get; set; } = int.MinValue;

		public int MaxCollapsedValue { get; set; } = int.MaxValue;

		[SuppressMessage("velnenex.Usage", "NV2005", Justification = "Splitting this would make it less readable.")]
		protected override object Convert(object value, Type targetType, object parameter)
		{
			if (value == null)
			{
				return Visibility.Collapsed;
			}

			// A direct unboxing cast, so a boxed long or double throws InvalidCastException.
			var intValue = (int)value;

			// A bound counts as set only when it differs from int.MinValue or int.MaxValue. The
			// visible range wins when both ranges are set. Example: MinVisibleValue 1 gives
			// Collapsed for 0 and Visible for 5.
			if (this.MinVisibleValue != int.MinValue ||
				this.MaxVisibleValue != int.MaxValue)
			{
				return intValue >= this.MinVisibleValue && intValue <= this.MaxVisibleValue
					? Visibility.Visible
					: Visibility.Collapsed;
			}

			// Example: MaxCollapsedValue 0 collapses 0 and any negative value, and shows 3.
			if (this.MinCollapsedValue != int.MinValue ||
				this.MaxCollapsedValue != int.MaxValue)
			{
				return intValue >= this.MinCollapsedValue && intValue <= this.MaxCollapsedValue
					? Visibility.Collapsed
					: Visibility.Visible;
			}

			return Visibility.Collapsed;
		}
	}
}
