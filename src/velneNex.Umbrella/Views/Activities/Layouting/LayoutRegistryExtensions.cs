/*
 * Builds layouts and hands them to LayoutRegistry.Register, either from a builder callback or from
 * one page type that becomes a single-view layout. Layouts left without a name get a generated
 * anonymous one. GetLayoutView finds the view entry for an activity inside the layout registered
 * for it.
 */
using System;
using System.Linq;
using velneNex.Umbrella.Activities.ViewActivities;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Views.Services.ViewPresenters;
using velneNex.Umbrella.Views.Activities.Layouts;
using Windows.UI.Xaml;

namespace velneNex.Umbrella.Views.Activities.Layouting
{
	public static class LayoutRegistryExtensions
	{
		public static LayoutViewInfos GetLayoutView(this ILayoutRegistry registry, string activity)
		{
			return registry.GetLayout(activity)
						   .Views
						   .First(v => v.Activity.Equals(activity, StringComparison.OrdinalIgnoreCase));
		}

		public static LayoutRegistry Register(this LayoutRegistry registry, Action<ILayoutBuilder> buildAction)
		{
			var layout = new LayoutInfos();

			// The LayoutInfos is passed as the builder, so the callback fills in its views, name
			// and factory directly.
			buildAction(layout);

			if (layout.Name.IsNullOrEmpty())
			{
				layout.Name = Layout.GenerateAnonymousName();
			}

			return registry.Register(layout);
		}

		public static LayoutRegistry RegisterPage<TPage>(this LayoutRegistry registry, IViewPresenter presenter, string activity)
			where TPage : FrameworkElement
		{
			var name = Layout.GenerateAnonymousName(typeof(TPage));
			var layout = new LayoutInfos
			{
				Name = name,
				Factory = () => presenter.AsSingleViewLayout(name)
			};

			layout.Views.Add(
				new LayoutViewInfos(activity, typeof(TPage), null)
			);

			return registry.Register(layout);
		}
	}
}
