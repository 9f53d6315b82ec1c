using Windows.UI.Xaml.Controls;

namespace Solridex.Views.Pages.Comments
{
	/// <summary>
	/// Page of the "InlineComments" activity (see Views/Activities/Layouts.cs). Its view model, InlineCommentsPageViewModel,
	/// is created and set as its DataContext by the activity that shows it.
	/// </summary>
	public sealed class InlineCommentsPage : Page
	{
	}
}
