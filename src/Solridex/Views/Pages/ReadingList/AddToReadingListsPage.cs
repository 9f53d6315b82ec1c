using Windows.UI.Xaml.Controls;

namespace Solridex.Views.Pages.ReadingList
{
	/// <summary>
	/// Page of the "AddToReadingLists" activity (see Views/Activities/Layouts.cs). Its view model, AddToReadingListsPageViewModel,
	/// is created and set as its DataContext by the activity that shows it.
	/// </summary>
	public sealed class AddToReadingListsPage : Page
	{
	}
}
