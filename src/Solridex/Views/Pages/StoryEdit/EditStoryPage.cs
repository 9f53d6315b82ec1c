using Windows.UI.Xaml.Controls;

namespace Solridex.Views.Pages.StoryEdit
{
	/// <summary>
	/// Page of the "EditStory" activity (see Views/Activities/Layouts.cs). Its view model, EditStoryPageViewModel,
	/// is created and set as its DataContext by the activity that shows it.
	/// </summary>
	public sealed class EditStoryPage : Page
	{
	}
}
