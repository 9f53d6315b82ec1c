/*
 * Maps a bound value to one of two configurable ScreenOrientation values. Only a true bool selects
 * TrueValue.
 */
using velneNex.Umbrella.Utilities;
using System;
using velneNex.Umbrella.Views.Behaviors;
using System.Diagnostics.CodeAnalysis;
using velneNex.Umbrella.Views.Converters;

namespace ApplicationFramework.Converters
{
	public class FromNullableBoolToScreenOrientationConverter : ConverterBase
	{
		public ScreenOrientation NullOrFalseValue { get; set; }
		public ScreenOrientation TrueValue { get; set; }

		protected override object Convert(object value, Type targetType, object parameter)
		{
			// A value that is not a bool casts to null, and GetValueOrDefault reads that null as
			// false.
			return (value as bool?).GetValueOrDefault() ? this.TrueValue : this.NullOrFalseValue;
		}
	}
}
