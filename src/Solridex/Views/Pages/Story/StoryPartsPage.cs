using Windows.UI.Xaml.Controls;

namespace Solridex.Views.Pages.Story
{
	/// <summary>
	/// Page of the "StoryParts" activity (see Views/Activities/Layouts.cs). Its view model, StoryPartsPageViewModel,
	/// is created and set as its DataContext by the activity that shows it.
	/// </summary>
	public sealed class StoryPartsPage : Page
	{
	}
}
