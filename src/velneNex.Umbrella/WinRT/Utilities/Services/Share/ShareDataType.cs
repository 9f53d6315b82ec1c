using System;

namespace velneNex.Umbrella.WinRT.Utilities.Services.Share
{
	/// <summary>
	/// The kinds of data that can be shared.
	/// </summary>
	public enum ShareDataType
	{
		/// <summary>
		/// A bitmap.
		/// </summary>
		Bitmap,
		/// <summary>
		/// Html content.
		/// </summary>
		Html,
		/// <summary>
		/// Rich text content.
		/// </summary>
		Rtf,
		/// <summary>
		/// A collection of storage items.
		/// </summary>
		StorageItems,
		/// <summary>
		/// Plain text.
		/// </summary>
		Text,
		/// <summary>
		/// An uri.
		/// </summary>
		[Obsolete]
		Uri,
		/// <summary>
		/// A web link.
		/// </summary>
		WebLink,
		/// <summary>
		/// An application link.
		/// </summary>
		ApplicationLink
	}
}
