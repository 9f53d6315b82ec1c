using Windows.UI.Xaml.Controls;

namespace Solridex.Views.Pages.Search
{
	/// <summary>
	/// Page of the "Search" activity (see Views/Activities/Layouts.cs). Its view model, SearchPageViewModel,
	/// is created and set as its DataContext by the activity that shows it.
	/// </summary>
	public sealed class SearchPage : Page
	{
	}
}
