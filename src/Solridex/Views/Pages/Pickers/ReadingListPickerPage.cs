using Windows.UI.Xaml.Controls;

namespace Solridex.Views.Pages.Pickers
{
	/// <summary>
	/// Page of the "ReadingListPicker" activity (see Views/Activities/Layouts.cs). Its view model, ReadingListPickerPageViewModel,
	/// is created and set as its DataContext by the activity that shows it.
	/// </summary>
	public sealed class ReadingListPickerPage : Page
	{
	}
}
