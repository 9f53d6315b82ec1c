using Windows.UI.Xaml.Controls;

namespace Solridex.Views.Pages.Settings
{
	/// <summary>
	/// Page of the "ChangePassword" activity (see Views/Activities/Layouts.cs). Its view model, ChangePasswordPageViewModel,
	/// is created and set as its DataContext by the activity that shows it.
	/// </summary>
	public sealed class ChangePasswordPage : Page
	{
	}
}
