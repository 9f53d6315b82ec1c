using Windows.UI.Xaml.Controls;

namespace Solridex.Views.Pages.Discover
{
	/// <summary>
	/// Page of the "DiscoverSectionDetails" activity (see Views/Activities/Layouts.cs). Its view model, DiscoverSectionDetailsPageViewModel,
	/// is created and set as its DataContext by the activity that shows it.
	/// </summary>
	public sealed class DiscoverSectionDetailsPage : Page
	{
	}
}
