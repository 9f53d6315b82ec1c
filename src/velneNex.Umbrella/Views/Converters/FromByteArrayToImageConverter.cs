using System;
using System.IO;

using Windows.UI.Xaml.Media.Imaging;

namespace velneNex.Umbrella.Views.Converters
{
    /// <summary>
    /// WinRT converter that takes a byte array and returns a BitmapImage.
    /// </summary>
	public class FromByteArrayToImageConverter : ConverterBase
    {
        /// <summary>
        /// Gets or sets the URI of the image to return if the 
        /// byte array is null.
        /// </summary>
        /// <value>Uri value.</value>
        public Uri DefaultUri { get; set; }

        #region Converter Methods
		protected override object Convert(object value, Type targetType, object parameter)
		{
            if (parameter != null)
                throw new ArgumentException("This converter does not use any parameters");

            // A null array yields the image at DefaultUri, or null when no DefaultUri is set, so
            // the bound element shows nothing.
            if (value == null)
            {
                if (this.DefaultUri == null)
                    return null;
                return new BitmapImage(this.DefaultUri);
            }

            var s = new MemoryStream((byte[])value);

            throw new NotSupportedException();
		}

        /// <summary>
        /// Byte arrays pass back unchanged. Any other value becomes null through the as cast rather
        /// than throwing.
        /// </summary>
        protected override object ConvertBack(object value, Type targetType, object parameter)
        {
            if (parameter != null)
                throw new ArgumentException("This converter does not use any parameters");

            return (value as byte[]);
        }
        #endregion
    }
}
