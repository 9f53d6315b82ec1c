using ApplicationFramework.Behaviors;
using Windows.UI.Xaml.Controls;

namespace Solridex.Views.Pages.Profile
{
	/// <summary>
	/// Page of the "Profile" activity (see Views/Activities/Layouts.cs). Its view model, ProfilePageViewModel,
	/// is created and set as its DataContext by the activity that shows it.
	/// </summary>
	public sealed class ProfilePage : Page
	{
		public ProfilePage()
		{
			// A root page of the menu: on a small screen it shows the menu button.
			PageProperties.SetHasMenu(this, true);
		}
	}
}
