using Windows.UI.Xaml.Controls;

namespace Solridex.Views.Pages.Languages
{
	/// <summary>
	/// Page of the "LanguagesPicker" activity (see Views/Activities/Layouts.cs). Its view model, LanguagesPickerPageViewModel,
	/// is created and set as its DataContext by the activity that shows it.
	/// </summary>
	public sealed class LanguagesPickerPage : Page
	{
	}
}
