using Windows.UI.Xaml.Controls;

namespace Solridex.Views.Pages.Story
{
	/// <summary>
	/// Page of the "Tags" activity (see Views/Activities/Layouts.cs). Its view model, TagsPageViewModel,
	/// is created and set as its DataContext by the activity that shows it.
	/// </summary>
	public sealed class TagsPage : Page
	{
	}
}
