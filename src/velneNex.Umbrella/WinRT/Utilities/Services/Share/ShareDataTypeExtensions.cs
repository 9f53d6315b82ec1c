/*
 * Translates each ShareDataType member to the StandardDataFormats format identifier string of the
 * same kind, throwing for any other value.
 */
using System;
using Windows.ApplicationModel.DataTransfer;

namespace velneNex.Umbrella.WinRT.Utilities.Services.Share
{
	public static class ShareDataTypeExtensions
	{
		public static string ToSystemValue(this ShareDataType type)
		{
			switch (type)
			{
				case ShareDataType.Bitmap:
					return StandardDataFormats.Bitmap;
				case ShareDataType.Html:
					return StandardDataFormats.Html;
				case ShareDataType.Rtf:
					return StandardDataFormats.Rtf;
				case ShareDataType.StorageItems:
					return StandardDataFormats.StorageItems;
				case ShareDataType.Text:
					return StandardDataFormats.Text;
				// Both Uri and WebLink produce the WebLink format identifier.
				case ShareDataType.Uri:
					return StandardDataFormats.WebLink;
				case ShareDataType.WebLink:
					return StandardDataFormats.WebLink;
				case ShareDataType.ApplicationLink:
					return StandardDataFormats.ApplicationLink;
				default:
					// Reached by any value outside the listed members, such as an integer cast to
					// ShareDataType.
					throw new ArgumentOutOfRangeException("type", type, "unknown type");
			}
		}
	}
}
