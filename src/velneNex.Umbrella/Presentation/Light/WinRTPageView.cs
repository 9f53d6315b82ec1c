/*
 * Wraps a XAML FrameworkElement as an IView, holding it only through a weak reference and exposing
 * its Loaded and Unloaded events as observables. The constructor pushes true or false into a
 * one-item replay subject that delivers on the dispatcher scheduler, so late subscribers to Loaded
 * or Unloaded receive the latest state. The per-name methods first find a named descendant, then
 * relay that element's own load events.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using velneNex.Umbrella.Extensions;
using Windows.UI.Xaml;
using velneNex.Umbrella.Views.Extensions;

namespace velneNex.Umbrella.Presentation.Light
{
	public class WinRTPageView : IView
	{
		/// <summary>
		/// Weak, so this view does not keep the control alive; Control returns null once the
		/// control has been collected.
		/// </summary>
		private readonly WeakReference _control;
		private readonly ISubject<bool> _loadedState;

		[Obsolete("Specify dispatcher scheduler", true)]
		public WinRTPageView(FrameworkElement control) : this(control, Scheduler.Immediate)
		{
			
		}

		public WinRTPageView(FrameworkElement control, IScheduler dispatcher, bool alreadyLoaded = false)
		{
			if (control == null)
			{
				throw new ArgumentNullException("control");
			}

			if (dispatcher == null)
			{
				throw new ArgumentNullException("dispatcher");
			}
			
			Dispatcher = dispatcher;
			_control = new WeakReference(control);
			// A buffer of 1 replays only the most recent state to each new subscriber, scheduled
			// on the dispatcher.
			_loadedState = new ReplaySubject<bool>(1, Dispatcher);

			if (alreadyLoaded)
			{
				// Seeds the loaded state for controls whose Loaded event has already passed.
				_loadedState.OnNext(true);
			}

			// Removal goes through Control.Maybe because the weakly held control may already be
			// null when unsubscribing. Errors are swallowed by the empty handler.
			Observable
				.FromEventPattern<RoutedEventHandler, RoutedEventArgs>(
					h => h.Invoke,
					h => Control.Loaded += h,
					h => Control.Maybe(p => p.Loaded -= h),
					Scheduler.Immediate
				)
				.Subscribe(
					_ => _loadedState.OnNext(true),
					ex =>
					{
					}
			);

			Observable
				.FromEventPattern<RoutedEventHandler, RoutedEventArgs>(
					h => h.Invoke,
					h => Control.Unloaded += h,
					h => Control.Maybe(p => p.Unloaded -= h),
					Scheduler.Immediate
				)
				.Subscribe(
					_ => _loadedState.OnNext(false),
					ex =>
					{
					}
			);
		}

		public IScheduler Dispatcher { get; private set; }

		public FrameworkElement Control
		{
			get { return _control.Target as FrameworkElement; }
		}

		public IDictionary<object, object> Resources
		{
			get { return Control.SelectOrDefault(c => c.Resources); }
		}

		public IObservable<Unit> Loaded
		{
			// DistinctUntilChanged collapses repeated states: a seeded true followed by a Loaded
			// event emits Loaded once.
			get { return this._loadedState.DistinctUntilChanged().WhereTrue().SelectUnit(); }
		}

		public IObservable<Unit> Unloaded
		{
			get { return this._loadedState.DistinctUntilChanged().WhereFalse().SelectUnit(); }
		}

		public IObservable<Unit> GetLoadedForElementName(string name)
		{
			var rootContainer = Control;
			if (rootContainer == null)
			{
				// With the control gone, the stream neither emits nor completes.
				return Observable.Never<Unit>();
			}

			// The search is handed to AsyncValue.DeferredStart with the dispatcher. A missing name
			// surfaces as an ArgumentOutOfRangeException in the stream. Only Loaded events raised
			// after the element is found are relayed.
			return AsyncValue.DeferredStart(
				() => {
					var container = rootContainer.FindFirstChild<FrameworkElement>(e => e.Name == name);

					if (container == null)
					{
						throw new ArgumentOutOfRangeException("name", "Control not found");
					}

					return container;
				},
				Dispatcher
			).SelectMany(frameworkElement =>
				Observable
					.FromEventPattern<RoutedEventHandler, RoutedEventArgs>(
						h => h.Invoke,
						h => frameworkElement.Loaded += h,
						h => frameworkElement.Loaded -= h,
						Dispatcher
					)
					.Select(_ => Unit.Default)
			);
		}

		/// <summary>
		/// Mirrors GetLoadedForElementName but relays the found element's Unloaded event.
		/// </summary>
		public IObservable<Unit> GetUnLoadedForElementName(string name)
		{
			var rootContainer = Control;
			if (rootContainer == null)
			{
				return Observable.Never<Unit>();
			}

			return AsyncValue.DeferredStart(
				() => {
					var container = rootContainer.FindFirstChild<FrameworkElement>(e => e.Name == name);

					if (container == null)
					{
						throw new ArgumentOutOfRangeException("name", "Control not found");
					}

					return container;
				},
				Dispatcher
			).SelectMany(frameworkElement =>
				Observable
					.FromEventPattern<RoutedEventHandler, RoutedEventArgs>(
						h => h.Invoke,
						h => frameworkElement.Unloaded += h,
						h => frameworkElement.Unloaded -= h,
						Dispatcher
					)
					.Select(_ => Unit.Default)
			);
		}
	}
}
