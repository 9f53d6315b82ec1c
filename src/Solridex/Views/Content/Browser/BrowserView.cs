using Windows.UI.Xaml.Controls;

namespace Solridex.Views.Content.Browser
{
	/// <summary>
	/// Page of the "Browser" activity (see Views/Activities/Layouts.cs). Its view model, BrowserViewModel,
	/// is created and set as its DataContext by the activity that shows it.
	/// </summary>
	public sealed class BrowserView : Page
	{
	}
}
