/*
 * A view that a layout can place. It exposes its element, takes an observable of LayoutedState
 * flags, links other disposables and is itself disposable.
 */
using System;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using Windows.UI.Xaml;
using velneNex.Umbrella.Activities.ViewActivities;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Extensions;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Threading;

namespace velneNex.Umbrella.Presentation.Activities.ViewActivities
{
	public interface ILayoutableView : IDisposable
	{
		FrameworkElement Content { get; }

		void SetState(IObservable<LayoutedState> getAndObserveState);

		IDisposable LinkDisposable(IDisposable disposable);
	}
}
