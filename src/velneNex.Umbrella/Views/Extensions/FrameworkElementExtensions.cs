using System;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using velneNex.Umbrella.Extensions;
using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Input;

namespace velneNex.Umbrella.Views.Extensions
{
	/// <summary>
	/// Observes the events of the UI elements. The handlers of an element are added and removed
	/// on the dispatcher of the element, unless told otherwise.
	/// </summary>
	public static class FrameworkElementExtensions
	{
		/// <summary>
		/// How an event of an element is subscribed to.
		/// </summary>
		public enum UiEventSubscriptionsOptions
		{
			/// <summary>
			/// The handler is added and removed on the dispatcher of the element.
			/// </summary>
			Default,

			/// <summary>
			/// The handler is added and removed on the dispatcher of the element, and the events
			/// are sent on it too.
			/// </summary>
			DispatcherOnly,

			/// <summary>
			/// The handler is added at once on the subscribing thread (which must be the
			/// dispatcher of the element), so no event raised after the subscription is missed.
			/// </summary>
			ImmediateSubscribe,
		}

		/// <summary>
		/// Observes an event of an element (or of an object owned by it).
		/// </summary>
		public static IObservable<EventPattern<TArgs>> FromEventPattern<TDelegate, TArgs>(Action<TDelegate> addHandler, Action<TDelegate> removeHandler, DependencyObject element, UiEventSubscriptionsOptions options = UiEventSubscriptionsOptions.Default)
		{
			if (options == UiEventSubscriptionsOptions.ImmediateSubscribe)
			{
				return Observable.FromEventPattern<TDelegate, TArgs>(addHandler, removeHandler, Scheduler.Immediate);
			}

			var dispatcher = element.GetDispatcherScheduler();
			var events = Observable.FromEventPattern<TDelegate, TArgs>(addHandler, removeHandler, dispatcher);

			return options == UiEventSubscriptionsOptions.DispatcherOnly
				? events.ObserveOn(dispatcher)
				: events;
		}

		public static IObservable<EventPattern<RoutedEventArgs>> ObserveLoaded(this FrameworkElement element, UiEventSubscriptionsOptions options = UiEventSubscriptionsOptions.Default)
		{
			return FromEventPattern<RoutedEventHandler, RoutedEventArgs>(h => element.Loaded += h, h => element.Loaded -= h, element, options);
		}

		public static IObservable<EventPattern<RoutedEventArgs>> ObserveUnloaded(this FrameworkElement element, UiEventSubscriptionsOptions options = UiEventSubscriptionsOptions.Default)
		{
			return FromEventPattern<RoutedEventHandler, RoutedEventArgs>(h => element.Unloaded += h, h => element.Unloaded -= h, element, options);
		}

		/// <summary>
		/// Sends true each time the element is loaded and false each time it is unloaded.
		/// </summary>
		public static IObservable<bool> ObserveIsLoaded(this FrameworkElement element, UiEventSubscriptionsOptions options = UiEventSubscriptionsOptions.Default)
		{
			return Observable.Merge(
				element.ObserveLoaded(options).Select(_ => true),
				element.ObserveUnloaded(options).Select(_ => false));
		}

		public static IObservable<EventPattern<SizeChangedEventArgs>> ObserveSizeChanged(this FrameworkElement element, UiEventSubscriptionsOptions options = UiEventSubscriptionsOptions.Default)
		{
			return FromEventPattern<SizeChangedEventHandler, SizeChangedEventArgs>(h => element.SizeChanged += h, h => element.SizeChanged -= h, element, options);
		}

		public static IObservable<EventPattern<ManipulationStartedRoutedEventArgs>> ObserveManipulationStarted(this FrameworkElement element, UiEventSubscriptionsOptions options = UiEventSubscriptionsOptions.Default)
		{
			return FromEventPattern<ManipulationStartedEventHandler, ManipulationStartedRoutedEventArgs>(h => element.ManipulationStarted += h, h => element.ManipulationStarted -= h, element, options);
		}

		public static IObservable<EventPattern<ManipulationStartingRoutedEventArgs>> ObserveManipulationStarting(this FrameworkElement element, UiEventSubscriptionsOptions options = UiEventSubscriptionsOptions.Default)
		{
			return FromEventPattern<ManipulationStartingEventHandler, ManipulationStartingRoutedEventArgs>(h => element.ManipulationStarting += h, h => element.ManipulationStarting -= h, element, options);
		}

		/// <summary>
		/// Unless the events are sent on the dispatcher (DispatcherOnly), they are sent while the element
		/// raises them, so an observer can still mark one as handled.
		/// </summary>
		public static IObservable<EventPattern<TappedRoutedEventArgs>> ObserveTapped(this FrameworkElement element, UiEventSubscriptionsOptions options = UiEventSubscriptionsOptions.Default)
		{
			return FromEventPattern<TappedEventHandler, TappedRoutedEventArgs>(h => element.Tapped += h, h => element.Tapped -= h, element, options);
		}

		public static IObservable<EventPattern<SelectionChangedEventArgs>> ObserveSelectionChanged(this Selector selector, UiEventSubscriptionsOptions options = UiEventSubscriptionsOptions.Default)
		{
			return FromEventPattern<SelectionChangedEventHandler, SelectionChangedEventArgs>(h => selector.SelectionChanged += h, h => selector.SelectionChanged -= h, selector, options);
		}

		/// <summary>
		/// Sends the changes of the data context of the element (its own or the inherited one).
		/// </summary>
		public static IObservable<DataContextChangedEventArgs> ObserveDataContext(this FrameworkElement element)
		{
			return Observable.FromEvent<TypedEventHandler<FrameworkElement, DataContextChangedEventArgs>, DataContextChangedEventArgs>(
				onNext => (sender, args) => onNext(args),
				h => element.DataContextChanged += h,
				h => element.DataContextChanged -= h,
				element.GetDispatcherScheduler());
		}

		/// <summary>
		/// The scheduler of the dispatcher that the element belongs to.
		/// </summary>
		public static IScheduler GetScheduler(this FrameworkElement element)
		{
			return element.GetDispatcherScheduler();
		}

		public static Size GetActualSize(this FrameworkElement element)
		{
			return new Size(element.ActualWidth, element.ActualHeight);
		}

		/// <summary>
		/// The position of the given point of the element, in the coordinates of <paramref name="relativeTo"/>.
		/// </summary>
		public static Point GetRelativePosition(this FrameworkElement element, UIElement relativeTo, Point point)
		{
			return element.TransformToVisual(relativeTo).TransformPoint(point);
		}

		/// <summary>
		/// The bounds of the element, offset by the given point, in the coordinates of <paramref name="relativeTo"/>.
		/// </summary>
		public static Rect GetRelativeRect(this FrameworkElement element, UIElement relativeTo, Point point)
		{
			return element.TransformToVisual(relativeTo).TransformBounds(new Rect(point, element.GetActualSize()));
		}
	}
}
