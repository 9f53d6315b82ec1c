/*
 * Turns whether a sequence has at least one item into a Visibility. By default a non-empty
 * sequence is Visible and an empty or null one is Collapsed, and setting the property to Collapsed
 * swaps the two results.
 */
using System;
using System.Collections;
using System.Linq;

using Windows.UI.Xaml;

namespace velneNex.Umbrella.Views.Converters
{
    /// <summary>
    /// WinRT converter which takes an IEnumerable and transforms it's 
    /// Any() call to a Visibility value.
    /// </summary>
	public class FromEnumerableHasAnyToVisibilityConverter : ConverterBase
	{
        public FromEnumerableHasAnyToVisibilityConverter()
        {
            this.VisibilityOnEnumerableHasAny = VisibilityOnEnumerableHasAny.Visible;
        }
        public VisibilityOnEnumerableHasAny VisibilityOnEnumerableHasAny { get; set; }

		protected override object Convert(object value, Type targetType, object parameter)
		{
            if (parameter != null)
                throw new ArgumentException("This converter does not use any parameters");

            var hasAny = (VisibilityOnEnumerableHasAny == VisibilityOnEnumerableHasAny.Collapsed);

            var visibleValue = hasAny ? Visibility.Collapsed : Visibility.Visible;
            var reversedValue = hasAny ? Visibility.Visible : Visibility.Collapsed;

            var v = value as IEnumerable;
            if (value != null && v == null)
                throw new ArgumentException("Converter value needs to be an IEnumerable.");

            // Cast lets LINQ's Any work on the non-generic IEnumerable. A null value counts as
            // empty, and Any stops after the first item.
            return ((v != null) && (v.Cast<Object>().Any())) ? visibleValue : reversedValue;
		}
	}
}
