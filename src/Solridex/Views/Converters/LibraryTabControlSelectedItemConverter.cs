/*
 * Maps LibraryMode to the tab selection value of a tab control and back: Library pairs with
 * Offline, and Archive pairs with Mine. A null input, a value of another type, or an unmatched
 * mode falls back to DefaultLibraryMode.
 */
using velneNex.Umbrella.Views.Converters;
using Solridex.Presentation.Entities;

using System;

namespace Solridex.Views.Converters
{
    public class LibraryTabControlSelectedItemConverter : ConverterBase
    {
        public LibraryMode DefaultLibraryMode { get; set; }

        protected override object Convert(object value, Type targetType, object parameter)
        {
            var mode = value as LibraryMode?;
            if (mode.HasValue)
            {
                switch (mode.Value)
                {
                    case LibraryMode.Library:
                        return LibraryTabSelectedItem.Offline;
                    case LibraryMode.Archive:
                        return LibraryTabSelectedItem.Mine;
                }
            }

            // Any default other than Library gives Mine; for example, a null value with
            // DefaultLibraryMode set to Archive selects Mine.
            return (DefaultLibraryMode == LibraryMode.Library) ? LibraryTabSelectedItem.Offline : LibraryTabSelectedItem.Mine;
        }

        protected override object ConvertBack(object value, Type targetType, object parameter)
        {
            // The value must be a boxed int, or the cast throws; only ints matching neither
            // constant reach the default branch.
            switch ((int)value)
            {
                case LibraryTabSelectedItem.Offline:
                    return LibraryMode.Library;
                case LibraryTabSelectedItem.Mine:
                    return LibraryMode.Archive;
                default:
                    return DefaultLibraryMode;
            }
        }
    }
}
