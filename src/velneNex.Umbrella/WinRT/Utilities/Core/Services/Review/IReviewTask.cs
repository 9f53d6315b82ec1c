using System.Reactive;
#if NETFX_CORE && !WINDOWS_PHONE
using Windows.System.UserProfile;
#else
using Windows.Phone.Storage;
using Windows.Graphics.Imaging;
using Windows.UI;
using Windows.Phone.System.UserProfile;
using Windows.UI.Notifications;
#endif
namespace velneNex.Umbrella.WinRT.Utilities.Core.Services.Review
{
	/// <summary>
	/// Represents an abstraction of a task to provide a store interface for users to review an application on the device's vendor version store.
	/// </summary>
	public interface IReviewTask
	{
		/// <summary>
		/// Requests a the current application to be reviewed on the device associated store.
		/// </summary>
		IAsyncValue<Unit> ReviewCurrentApp();
	}
}
