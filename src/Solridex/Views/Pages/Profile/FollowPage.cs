using Windows.UI.Xaml.Controls;

namespace Solridex.Views.Pages.Profile
{
	/// <summary>
	/// Page of the "Follow" activity (see Views/Activities/Layouts.cs). Its view model, FollowPageViewModel,
	/// is created and set as its DataContext by the activity that shows it.
	/// </summary>
	public sealed class FollowPage : Page
	{
	}
}
