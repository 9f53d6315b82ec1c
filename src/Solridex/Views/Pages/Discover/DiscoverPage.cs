using ApplicationFramework.Behaviors;
using Windows.UI.Xaml.Controls;

namespace Solridex.Views.Pages.Discover
{
	/// <summary>
	/// Page of the "Discover" and "DiscoverCategory" activities (see Views/Activities/Layouts.cs). Its view model, DiscoverPageViewModel,
	/// is created and set as its DataContext by the activity that shows it.
	/// </summary>
	public sealed class DiscoverPage : Page
	{
		public DiscoverPage()
		{
			// A root page of the menu: on a small screen it shows the menu button.
			PageProperties.SetHasMenu(this, true);
		}
	}
}
