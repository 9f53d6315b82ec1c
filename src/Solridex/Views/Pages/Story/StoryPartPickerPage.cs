using Windows.UI.Xaml.Controls;

namespace Solridex.Views.Pages.Story
{
	/// <summary>
	/// Page of the "StoryPartPicker" activity (see Views/Activities/Layouts.cs). Its view model, StoryPartPickerPageViewModel,
	/// is created and set as its DataContext by the activity that shows it.
	/// </summary>
	public sealed class StoryPartPickerPage : Page
	{
	}
}
