using Windows.UI.Xaml.Controls;

namespace Solridex.Views.Pages.Profile
{
	/// <summary>
	/// Page of the "ProfileMessagePost" activity (see Views/Activities/Layouts.cs). Its view model, ProfileMessagePostPageViewModel,
	/// is created and set as its DataContext by the activity that shows it.
	/// </summary>
	public sealed class ProfileMessagePostPage : Page
	{
	}
}
