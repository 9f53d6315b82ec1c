using Windows.UI.Xaml.Controls;

namespace Solridex.Views.Pages.Diagnostics
{
	/// <summary>
	/// Page of the "Diagnostics" activity (see Views/Activities/Layouts.cs). Its view model, DiagnosticsPageViewModel,
	/// is created and set as its DataContext by the activity that shows it.
	/// </summary>
	public sealed class DiagnosticsPage : Page
	{
	}
}
