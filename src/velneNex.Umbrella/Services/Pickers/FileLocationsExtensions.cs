/*
 * Maps the library's FileLocation values onto the Windows PickerLocationId that system file
 * pickers expect, one to one for the five supported locations.
 */
using System;
using Windows.Storage.Pickers;

namespace velneNex.Umbrella.Services.Pickers
{
	public static class FileLocationsExtensions
	{
		public static PickerLocationId ToSystemValue(this FileLocation location)
		{
			switch (location)
			{
				case FileLocation.PicturesLibrary:
					return PickerLocationId.PicturesLibrary;
				case FileLocation.MusicLibrary:
					return PickerLocationId.MusicLibrary;
				case FileLocation.VideosLibrary:
					return PickerLocationId.VideosLibrary;
				case FileLocation.DocumentsLibrary:
					return PickerLocationId.DocumentsLibrary;
				case FileLocation.Downloads:
					return PickerLocationId.Downloads;
				// Any other value, including an undefined cast integer, throws here rather than
				// falling back to some default location.
				default:
					throw new ArgumentOutOfRangeException(nameof(location), location, "Unknown location");
			}
		}
	}
}
