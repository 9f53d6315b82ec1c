using ApplicationFramework.Behaviors;
using Windows.UI.Xaml.Controls;

namespace Solridex.Views.Pages.Settings
{
	/// <summary>
	/// Page of the "Settings" activity (see Views/Activities/Layouts.cs). Its view model, SettingsPageViewModel,
	/// is created and set as its DataContext by the activity that shows it.
	/// </summary>
	public sealed class SettingsPage : Page
	{
		public SettingsPage()
		{
			// A root page of the menu: on a small screen it shows the menu button.
			PageProperties.SetHasMenu(this, true);
		}
	}
}
