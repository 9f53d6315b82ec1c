using ApplicationFramework.Behaviors;
using Windows.UI.Xaml.Controls;

namespace Solridex.Views.Pages.News
{
	/// <summary>
	/// Page of the "News" activity (see Views/Activities/Layouts.cs). Its view model, NewsPageViewModel,
	/// is created and set as its DataContext by the activity that shows it.
	/// </summary>
	public sealed class NewsPage : Page
	{
		public NewsPage()
		{
			// A root page of the menu: on a small screen it shows the menu button.
			PageProperties.SetHasMenu(this, true);
		}
	}
}
