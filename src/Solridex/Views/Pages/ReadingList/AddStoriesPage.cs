using Windows.UI.Xaml.Controls;

namespace Solridex.Views.Pages.ReadingList
{
	/// <summary>
	/// Page of the "AddStories" activity (see Views/Activities/Layouts.cs). Its view model, AddStoriesPageViewModel,
	/// is created and set as its DataContext by the activity that shows it.
	/// </summary>
	public sealed class AddStoriesPage : Page
	{
	}
}
