using ApplicationFramework.Behaviors;
using Windows.UI.Xaml.Controls;

namespace Solridex.Views.Pages.StoryEdit
{
	/// <summary>
	/// Page of the "EditStories" activity (see Views/Activities/Layouts.cs). Its view model, EditStoriesPageViewModel,
	/// is created and set as its DataContext by the activity that shows it.
	/// </summary>
	public sealed class EditStoriesPage : Page
	{
		public EditStoriesPage()
		{
			// A root page of the menu: on a small screen it shows the menu button.
			PageProperties.SetHasMenu(this, true);
		}
	}
}
