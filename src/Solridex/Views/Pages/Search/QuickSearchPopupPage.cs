using Windows.UI.Xaml.Controls;

namespace Solridex.Views.Pages.Search
{
	/// <summary>
	/// Page of the "QuickSearch" activity (see Views/Activities/Layouts.cs). Its view model, QuickSearchViewModel,
	/// is created and set as its DataContext by the activity that shows it.
	/// </summary>
	public sealed class QuickSearchPopupPage : Page
	{
	}
}
