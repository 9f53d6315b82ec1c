using Windows.UI.Xaml.Controls;

namespace Solridex.Views.Content.Library
{
	/// <summary>
	/// Page of the "SortLibraryPicker" activity (see Views/Activities/Layouts.cs). Its view model, SortLibraryPickerPageViewModel,
	/// is created and set as its DataContext by the activity that shows it.
	/// </summary>
	public sealed class SortLibraryPicker : Page
	{
	}
}
