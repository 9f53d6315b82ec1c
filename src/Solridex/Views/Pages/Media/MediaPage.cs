using Windows.UI.Xaml.Controls;

namespace Solridex.Views.Pages.Media
{
	/// <summary>
	/// Page of the "Media" activity (see Views/Activities/Layouts.cs). Its view model, MediaPageViewModel,
	/// is created and set as its DataContext by the activity that shows it.
	/// </summary>
	public sealed class MediaPage : Page
	{
	}
}
