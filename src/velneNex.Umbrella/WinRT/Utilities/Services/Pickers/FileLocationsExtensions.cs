/*
 * Translates the library's FileLocation values into the platform's PickerLocationId, one case per
 * location.
 */
#region Using Directives

using System;

#endregion

namespace velneNex.Umbrella.WinRT.Utilities.Services.Pickers
{
	public static class FileLocationsExtensions
	{
		public static Windows.Storage.Pickers.PickerLocationId ToSystemValue(this FileLocation location)
		{
			switch (location)
			{
				case FileLocation.Pictures:
					return Windows.Storage.Pickers.PickerLocationId.PicturesLibrary;
				case FileLocation.Music:
					return Windows.Storage.Pickers.PickerLocationId.MusicLibrary;
				case FileLocation.Video:
					return Windows.Storage.Pickers.PickerLocationId.VideosLibrary;
				case FileLocation.Documents:
					return Windows.Storage.Pickers.PickerLocationId.DocumentsLibrary;
				case FileLocation.Downloads:
					return Windows.Storage.Pickers.PickerLocationId.Downloads;
				// Any value outside the five cases, including an undefined number cast to
				// FileLocation, throws ArgumentOutOfRangeException carrying that value.
				default:
					throw new ArgumentOutOfRangeException("location", location, "Unknown location");
			}
		}
	}
}
