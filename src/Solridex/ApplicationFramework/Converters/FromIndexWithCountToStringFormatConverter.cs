/*
 * Formats a bound value into StringFormat through InvariantCultureFormat and returns null for null
 * input. An IndexWithCount supplies Index and Count as the two format arguments, in that order.
 * Any other value is passed as the single argument.
 */
using ApplicationFramework.Entities;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Utilities;
using velneNex.Umbrella.Views.Converters;
using System;
using System.Diagnostics.CodeAnalysis;

namespace ApplicationFramework.Converters
{
    public class FromIndexWithCountToStringFormatConverter : ConverterBase
    {
        public string StringFormat { get; set; }

        protected override object Convert(object value, Type targetType, object parameter)
        {
            if (value == null)
            {
                return null;
            }

            var v = value as IndexWithCount;

            return v != null ? StringFormat.InvariantCultureFormat(v.Index, v.Count) : StringFormat.InvariantCultureFormat(value);
        }
    }
}
