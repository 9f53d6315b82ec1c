using Windows.UI.Xaml.Controls;

namespace Solridex.Views.Pages.Report
{
	/// <summary>
	/// Page of the "Report" activity (see Views/Activities/Layouts.cs). Its view model, ReportPageViewModel,
	/// is created and set as its DataContext by the activity that shows it.
	/// </summary>
	public sealed class ReportPage : Page
	{
	}
}
