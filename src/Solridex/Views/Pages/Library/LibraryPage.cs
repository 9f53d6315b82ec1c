using ApplicationFramework.Behaviors;
using Windows.UI.Xaml.Controls;

namespace Solridex.Views.Pages.Library
{
	/// <summary>
	/// Page of the "Library" activity (see Views/Activities/Layouts.cs). Its view model, LibraryPageViewModel,
	/// is created and set as its DataContext by the activity that shows it.
	/// </summary>
	public sealed class LibraryPage : Page
	{
		public LibraryPage()
		{
			// A root page of the menu: on a small screen it shows the menu button.
			PageProperties.SetHasMenu(this, true);
		}
	}
}
