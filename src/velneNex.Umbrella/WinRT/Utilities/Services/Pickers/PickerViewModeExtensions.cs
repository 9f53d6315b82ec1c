/*
 * Translates FileViewMode.List and FileViewMode.Thumbnail into the platform's PickerViewMode. Any
 * other value throws ArgumentOutOfRangeException carrying that value.
 */
#region Using Directives

using System;

#endregion

namespace velneNex.Umbrella.WinRT.Utilities.Services.Pickers
{
	public static class PickerViewModeExtensions
	{
		public static Windows.Storage.Pickers.PickerViewMode ToSystemValue(this FileViewMode mode)
		{
			switch (mode)
			{
				case FileViewMode.List:
					return Windows.Storage.Pickers.PickerViewMode.List;
				case FileViewMode.Thumbnail:
					return Windows.Storage.Pickers.PickerViewMode.Thumbnail;
				default:
					throw new ArgumentOutOfRangeException("mode", mode, "Unknown picker mode");
			}
		}
	}
}
