using Windows.UI.Xaml.Controls;

namespace Solridex.Views.Pages.Authentication
{
	/// <summary>
	/// Page of the "Authentication" activity (see Views/Activities/Layouts.cs). Its view model, AuthenticationPageViewModel,
	/// is created and set as its DataContext by the activity that shows it.
	/// </summary>
	public sealed class AuthenticationPage : Page
	{
	}
}
