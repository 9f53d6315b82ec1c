/*
 * Wraps a view presenter in a layout that shows a single view.
 */
using velneNex.Umbrella.Presentation.Navigation;
using velneNex.Umbrella.Views.Activities;
using System.Reactive.Linq;
using velneNex.Umbrella.Views.Controls;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using Windows.UI.Xaml.Controls;
using velneNex.Umbrella.Views.Navigation;
using velneNex.Umbrella.Views.Activities.Layouting;
using velneNex.Umbrella.Views.Activities.Layouts;
using velneNex.Umbrella.Views.Services.ViewPresenters;

namespace velneNex.Umbrella.Extensions
{
	public static class ViewPresenterExtensions
	{
		public static ILayout AsSingleViewLayout(this IViewPresenter presenter, string name = null)
		{
			// A new SingleViewLayout is created on every call; the optional name is passed through
			// unchanged and is null by default.
			return new SingleViewLayout(presenter, name);
		}
	}
}
