using System;

using Windows.UI.Xaml;

namespace velneNex.Umbrella.Views.Converters
{
    /// <summary>
    /// WinRT converter which takes a string value and returns 
    /// the corresponding Visible or Collapsed value.
    /// </summary>
	public class FromEmptyStringToVisibilityConverter : ConverterBase
	{
        public FromEmptyStringToVisibilityConverter()
        {
            // By default a blank string hides the element and any other text shows it.
            this.Mode = StringValueToVisibilityConverterMode.EmptyMeansCollapsed;
        }

        public StringValueToVisibilityConverterMode Mode { get; set; }
        
        #region Converter Methods
		protected override object Convert(object value, Type targetType, object parameter)
		{
            if (parameter != null)
                throw new ArgumentException("This converter does not use any parameters");

            // If the conversion is such that the visible value is on 
            // empty values
            var visibleOnEmpty = (this.Mode == StringValueToVisibilityConverterMode.EmptyMeansVisible);

            var empty = value as string;
            // Only strings and null are accepted. Null goes down the empty branch below.
            if (!(value is string) && (value != null))
                throw new ArgumentException("Value needs to be a string");
            // Whitespace-only text counts as empty, so "  " is collapsed in the default
            // EmptyMeansCollapsed mode.
            if (string.IsNullOrWhiteSpace(empty))
            {
                return visibleOnEmpty ? Visibility.Visible : Visibility.Collapsed;
            }
            else
            {
                return visibleOnEmpty ? Visibility.Collapsed : Visibility.Visible;    
            }
		}
        #endregion
    }
}
