using Windows.UI.Xaml.Controls;

namespace Solridex.Views.Content.Diagnostics
{
	/// <summary>
	/// Diagnostics view of the activities controller, shown on the visual root for the "Diagnostics_ViewActivitiesController" activity;
	/// its view model (the framework's ViewActivitiesControllerViewModel) is created and bound by the activity.
	/// </summary>
	public sealed class ViewActivitiesController : UserControl
	{
	}
}
