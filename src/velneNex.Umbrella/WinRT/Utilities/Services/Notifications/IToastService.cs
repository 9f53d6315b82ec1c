using System;
using Windows.Foundation.Metadata;

namespace velneNex.Umbrella.WinRT.Utilities.Services.Notifications
{
	/// <summary>
	/// A service to provide toast notifications.
	/// </summary>
	public interface IToastService
	{
		/// <summary>
		/// Shows notification with a single line of text, with an optional image. 
		/// The limit of text is approximately 23 characters
		/// </summary>
		/// <param name="text">The text to display.</param>
		/// <param name="imageUri">Optional image that displays next to text.</param>
		[Legacy("NV0038")]
		void Show(string text, Uri imageUri = null);

		/// <summary>
		/// Shows notification with up to two lines of text, with an optional image
		/// </summary>
		/// <param name="title">The toast title.</param>
		/// <param name="text">The toast text.</param>
		/// <param name="imageUri">Optional image that displays next to text.</param>
		/// <param name="useLongTitle">Indicating whether this tast title is long and 
		/// should use 2 lines for the title.</param>
		[Legacy("NV0038")]
		void Show(string title, string text, Uri imageUri = null, bool useLongTitle = false);

		/// <summary>
		/// Shows notification with up to two lines of text, with an optional image
		/// </summary>
		/// <param name="title">The toast title.</param>
		/// <param name="line1">The text on the first line.</param>
		/// <param name="line2">The text on the second line</param>
		/// <param name="imageUri">Optional image that displays next to text.</param>
		[Legacy("NV0038")]
		void Show(string title, string line1, string line2, Uri imageUri = null);

		/// <summary>
		/// Shows notification with a single line of text, with an optional image. 
		/// The limit of text is approximately 23 characters
		/// </summary>
		/// <param name="text">The text to display.</param>
		/// <param name="imageUri">Optional image that displays next to text.</param>
		/// <param name="launchArguments">The arguments to provide to the launch method of 
		/// the application. Must be argument strings, with any argument containing a whitespace
		/// being single-quoted; e.g. "argument1 argument2=true argument3='string with whitespace' argument4 argument5" is valid.</param>
		IAsyncValue<ToastResult> ShowAsync(string text, Uri imageUri = null, string launchArguments = null);

		/// <summary>
		/// Shows notification with up to two lines of text, with an optional image
		/// </summary>
		/// <param name="title">The toast title.</param>
		/// <param name="text">The toast text.</param>
		/// <param name="imageUri">Optional image that displays next to text.</param>
		/// <param name="useLongTitle">Indicating whether this tast title is long and 
		/// should use 2 lines for the title.</param>
		/// <param name="launchArguments">The arguments to provide to the launch method of 
		/// the application. Must be argument strings, with any argument containing a whitespace
		/// being single-quoted; e.g. "argument1 argument2=true argument3='string with whitespace' argument4 argument5" is valid.</param>
		IAsyncValue<ToastResult> ShowAsync(string title, string text, Uri imageUri = null, bool useLongTitle = false, string launchArguments = null);

		/// <summary>
		/// Shows notification with up to two lines of text, with an optional image
		/// </summary>
		/// <param name="title">The toast title.</param>
		/// <param name="line1">The text on the first line.</param>
		/// <param name="line2">The text on the second line</param>
		/// <param name="imageUri">Optional image that displays next to text.</param>
		/// <param name="launchArguments">The arguments to provide to the launch method of 
		/// the application. Must be argument strings, with any argument containing a whitespace
		/// being single-quoted; e.g. "argument1 argument2=true argument3='string with whitespace' argument4 argument5" is valid.</param>
		IAsyncValue<ToastResult> ShowAsync(string title, string line1, string line2, Uri imageUri = null, string launchArguments = null);
	}

	/// <summary>
	/// A description of the result of showing a Toast.
	/// </summary>
	public enum ToastResult
	{
		/// <summary>
		/// The Toast has been clicked; the activated event handler 
		/// has been triggered since the app was closed, or the
		/// 'activate' event has been triggered by a live app.
		/// </summary>
		Activated,
		/// <summary>
		/// The user has cancelled the Toast by clicking on the X or swiping away.
		/// </summary>
		UserCancelled,
		/// <summary>
		/// The application is hidden/deactivated, not being
		/// suspended.
		/// </summary>
		ApplicationHidden,
		/// <summary>
		/// The toast has been displayed on screen for more than
		/// long enough, and has timed out.
		/// </summary>
		TimedOut
	};
}
