using System.Diagnostics.CodeAnalysis;

namespace velneNex.Umbrella.WinRT.Utilities.Core.Tiles.Layouts.WinRTLayout
{
	/// <summary>
	/// Specifies a WinRT live tile badge notification content with predefined types of images (requires Windows 8.1 or Windows Phone 8.1).
	/// </summary>
	/// <remarks>
	/// This vendor API is defined here: http://msdn.microsoft.com/en-us/library/windows/apps/dn454855.aspx
	/// <para>
	/// - If the notification contains multiple templates for different tiles sizes, the system chooses the one with the smallest size that meets the content requirements. </para>
	/// <para>
	/// For example, suppose the request is for a medium-sized tile, but the notification contains templates for both smallIcon and mediumIcon. The small template would be selected because it is the closest match to the content requested and meets the content requirements of the badge.</para>
	/// </remarks>
	public enum BadgeNotificationGlyphType
	{
		/// <summary>
		/// No value.
		/// </summary>
		None,

		/// <summary>
		/// The "activity" glyph.
		/// </summary>
		Activity,

		/// <summary>
		/// The "alert" glyph.
		/// </summary>
		Alert,

		/// <summary>
		/// The "available" glyph.
		/// </summary>
		Available,

		/// <summary>
		/// The "away" glyph.
		/// </summary>
		Away,

		/// <summary>
		/// The "busy" glyph.
		/// </summary>
		Busy,

		/// <summary>
		/// The "newMessage" glyph.
		/// </summary>
		NewMessage,

		/// <summary>
		/// The "paused" glyph.
		/// </summary>
		Paused,

		/// <summary>
		/// The "playing" glyph.
		/// </summary>
		Playing,

		/// <summary>
		/// The "unavailable" glyph.
		/// </summary>
		Unavailable,

		/// <summary>
		/// The "error" glyph.
		/// </summary>
		Error,

		/// <summary>
		/// The "attention" glyph.
		/// </summary>
		Attention,
	}
}
