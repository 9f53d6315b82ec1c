using Windows.UI.Xaml.Controls;

namespace Solridex.Views.Pages.Pickers
{
	/// <summary>
	/// Page of the "StoryLicensePicker" activity (see Views/Activities/Layouts.cs). Its view model, StoryLicensePickerPageViewModel,
	/// is created and set as its DataContext by the activity that shows it.
	/// </summary>
	public sealed class StoryLicensePickerPage : Page
	{
	}
}
