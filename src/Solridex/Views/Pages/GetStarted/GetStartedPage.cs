using Windows.UI.Xaml.Controls;

namespace Solridex.Views.Pages.GetStarted
{
	/// <summary>
	/// Page of the "GetStarted" activity (see Views/Activities/Layouts.cs). Its view model, GetStartedPageViewModel,
	/// is created and set as its DataContext by the activity that shows it.
	/// </summary>
	public sealed class GetStartedPage : Page
	{
	}
}
