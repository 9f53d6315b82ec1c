using Windows.UI.Xaml.Controls;

namespace Solridex.Views.Pages.Comments
{
	/// <summary>
	/// Page of the "PartComments" activity (see Views/Activities/Layouts.cs). Its view model, PartCommentsPageViewModel,
	/// is created and set as its DataContext by the activity that shows it.
	/// </summary>
	public sealed class PartCommentsPage : Page
	{
	}
}
