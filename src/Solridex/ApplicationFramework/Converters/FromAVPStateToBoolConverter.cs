/*
 * Returns true when the bound value is one of the AsyncValueDataState names listed in
 * StatesToCompare; converting back throws.
 */
using velneNex.Umbrella.Presentation.Light.Extensions;
using System;
using System.Linq;
using Windows.UI.Xaml.Data;

namespace ApplicationFramework.Converters
{
	public class FromAVPStateToBoolConverter : IValueConverter
	{
		public string StatesToCompare { get; set; }

		public object Convert(object value, Type targetType, object parameter, string culture)
		{
			// StatesToCompare must be set to valid names separated by commas; it is parsed again
			// on every call, and Enum.Parse throws on an unknown name.
			var pauseAVPStates = StatesToCompare.Split(',').Select(state => (AsyncValueDataState)Enum.Parse(typeof(AsyncValueDataState), state));

			return value != null && Enum.IsDefined(typeof(AsyncValueDataState), value) && pauseAVPStates.Contains((AsyncValueDataState)value);
		}

		public object ConvertBack(object value, Type targetType, object parameter, string culture)
		{
			throw new NotSupportedException();
		}
	}
}
