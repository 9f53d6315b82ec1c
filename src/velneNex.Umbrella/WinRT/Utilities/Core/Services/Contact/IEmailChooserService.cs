using System.Linq;
#if NETFX_CORE && !WINDOWS_PHONE
using Windows.System.UserProfile;
#else
using Windows.Phone.Storage;
using Windows.Graphics.Imaging;
using Windows.UI;
using Windows.Phone.System.UserProfile;
using Windows.UI.Notifications;
#endif
namespace velneNex.Umbrella.WinRT.Utilities.Core.Services.Contact
{
	/// <summary>
	/// Specifies an email information structure.
	/// </summary>
	public interface IEmailInfo
	{
		/// <summary>
		/// Email address
		/// </summary>
		string Email { get; }

		/// <summary>
		/// Display name can optionnaly be provided by the <see cref="IEmailChooserService"/>.
		/// </summary>
		string DisplayName { get; }
	}

	/// <summary>
	/// Platform independant services to allow an end user to pick an email address with a user interface.
	/// </summary>
	public interface IEmailChooserService
	{
		/// <summary>
		/// Requests a single email address from the user.
		/// </summary>
		IAsyncValue<IEmailInfo> ShowEmailChooserAsync(string commitButtonText);

		/// <summary>
		/// Requests a range of email addresses from the user.
		/// </summary>
		IAsyncValue<IEmailInfo[]> ShowMultipleEmailChooserAsync(string commitButtonText);
	}
}
