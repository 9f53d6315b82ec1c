using Windows.UI.Xaml.Controls;

namespace Solridex.Views.Pages.Messages
{
	/// <summary>
	/// Page of the "PublicMessageThread" activity (see Views/Activities/Layouts.cs). Its view model, PublicMessageThreadPageViewModel,
	/// is created and set as its DataContext by the activity that shows it.
	/// </summary>
	public sealed class PublicMessageThreadPage : Page
	{
	}
}
