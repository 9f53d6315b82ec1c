using Windows.UI.Xaml.Controls;

namespace Solridex.Views.Pages.Messages
{
	/// <summary>
	/// Page of the "MessageRecipientPicker" activity (see Views/Activities/Layouts.cs). Its view model, MessageRecipientPickerPageViewModel,
	/// is created and set as its DataContext by the activity that shows it.
	/// </summary>
	public sealed class MessageRecipientPickerPage : Page
	{
	}
}
