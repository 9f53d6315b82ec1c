using System;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using velneNex.Umbrella.Extensions;
using Windows.UI.Xaml;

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
	}
}
