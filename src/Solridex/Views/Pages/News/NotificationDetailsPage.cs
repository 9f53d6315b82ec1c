using Windows.UI.Xaml.Controls;

namespace Solridex.Views.Pages.News
{
	/// <summary>
	/// Page of the "NotificationDetails" activity (see Views/Activities/Layouts.cs). Its view model, NotificationDetailsPageViewModel,
	/// is created and set as its DataContext by the activity that shows it.
	/// </summary>
	public sealed class NotificationDetailsPage : Page
	{
	}
}
