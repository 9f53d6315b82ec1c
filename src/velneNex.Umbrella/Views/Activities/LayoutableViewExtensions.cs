/*
 * Pushes a view model into a view's content DataContext whenever the view's state turns to
 * layouted, querying the provider at that moment and assigning the result on the view's
 * dispatcher.
 */
using System;
using System.Linq;
using Windows.UI.Xaml;
using velneNex.Umbrella.Presentation.Activities;
using velneNex.Umbrella.Presentation.Light;
using Windows.UI.Xaml.Markup;
using Windows.UI.Xaml.Controls;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using System.Reactive.Linq;
using velneNex.Umbrella.Concurrency;
using Unit = System.Reactive.Unit;
using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.Views.Activities
{
    internal static class LayoutableViewExtensions
    {
        public static void EnforceDataContext(this LayoutableView view, Func<ViewModelBase> viewModelProvider)
        {
            var content = view.Content;
            // Without content there is nothing to assign, so no subscription is created.
            if (content == null) return;

            // DistinctUntilChanged plus WhereTrue fires once per transition into Layouted, so
            // re-layouting re-queries the provider; null view models, or ones with a null View,
            // are skipped.
            view.LinkDisposable(
				Observable
					.Defer(() =>
						view
							.GetAndObserveState()
							.Select(state => state.HasFlag(LayoutedState.Layouted)) // Observe a change to the view State
							.DistinctUntilChanged()
							.WhereTrue()
							.Select(_ => viewModelProvider()) // Once layouted, evaluate the view model provider
							.Where(vm => vm?.View != null)
							.ObserveOn(view.Dispatcher)
							.Do(vm => content.DataContext = vm) // Manually propagate the view model into the DataContext
					)
					.SubscribeOn(Schedulers.Default)
					.Subscribe(
					_ => { },
					e => { view.Log().Error("DataContext enforcement subscription failed", e); }));
		}
	}
}
