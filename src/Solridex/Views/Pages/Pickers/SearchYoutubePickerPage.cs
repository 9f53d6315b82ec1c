using Windows.UI.Xaml.Controls;

namespace Solridex.Views.Pages.Pickers
{
	/// <summary>
	/// Page of the "SearchYoutubePicker" activity (see Views/Activities/Layouts.cs). Its view model, SearchYoutubePickerPageViewModel,
	/// is created and set as its DataContext by the activity that shows it.
	/// </summary>
	public sealed class SearchYoutubePickerPage : Page
	{
	}
}
