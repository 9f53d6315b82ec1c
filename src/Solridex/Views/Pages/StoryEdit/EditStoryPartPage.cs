using Windows.UI.Xaml.Controls;

namespace Solridex.Views.Pages.StoryEdit
{
	/// <summary>
	/// Page of the "EditStoryPart" activity (see Views/Activities/Layouts.cs). Its view model, EditStoryPartPageViewModel,
	/// is created and set as its DataContext by the activity that shows it.
	/// </summary>
	public sealed class EditStoryPartPage : Page
	{
	}
}
