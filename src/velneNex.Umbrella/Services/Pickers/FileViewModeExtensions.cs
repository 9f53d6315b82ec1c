/*
 * Converts FileViewMode to the Windows PickerViewMode; List and Thumbnail map directly, and any
 * other value throws ArgumentOutOfRangeException.
 */
using System;
using Windows.Storage.Pickers;

namespace velneNex.Umbrella.Services.Pickers
{
	public static class FileViewModeExtensions
	{
		public static PickerViewMode ToSystemValue(this FileViewMode mode)
		{
			switch (mode)
			{
				case FileViewMode.List:
					return PickerViewMode.List;
				case FileViewMode.Thumbnail:
					return PickerViewMode.Thumbnail;
				default:
					throw new ArgumentOutOfRangeException(nameof(mode), mode, "Unknown picker mode");
			}
		}
	}
}
