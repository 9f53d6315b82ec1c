using Windows.UI.Xaml.Controls;

namespace Solridex.Views.Pages.Settings
{
	/// <summary>
	/// Page of the "ReadingPreferences" activity (see Views/Activities/Layouts.cs). Its view model, ReadingPreferencesPageViewModel,
	/// is created and set as its DataContext by the activity that shows it.
	/// </summary>
	public sealed class ReadingPreferencesPage : Page
	{
	}
}
