using Windows.UI.Xaml.Controls;

namespace Solridex.Views.Pages.Discover
{
	/// <summary>
	/// Page of the "DiscoverContextPicker" activity (see Views/Activities/Layouts.cs). Its view model, DiscoverContextPickerPageViewModel,
	/// is created and set as its DataContext by the activity that shows it.
	/// </summary>
	public sealed class DiscoverContextPickerPage : Page
	{
	}
}
