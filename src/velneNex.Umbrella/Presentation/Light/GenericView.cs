namespace velneNex.Umbrella.Presentation.Light
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.Reactive;
	using System.Reactive.Concurrency;
	using System.Reactive.Linq;
	using Windows.UI.Xaml;
	using Windows.UI.Xaml.Controls;
	using velneNex.Umbrella.Extensions;
	using velneNex.Umbrella.Observables;

	/// <summary>
	/// Generic implementation of <see cref="IView"/>.
	/// </summary>
	public class GenericView : IView
	{
		/// <summary>
		/// Held weakly so this adapter does not keep the element alive; every read of Control can
		/// therefore yield null once the element is collected.
		/// </summary>
		private readonly WeakReference _control;
		/// <summary>
		/// Records the latest loaded state and replays it to late subscribers, so anyone
		/// subscribing after the element loaded still sees it as loaded.
		/// </summary>
		private readonly ReplayOneSubject<bool> _loadedState;
		private readonly IScheduler _eventScheduler;

		/// <summary>
		/// Instantiates a new instance of <see cref="GenericView"/>.
		/// </summary>
		/// <param name="control">The instance of <see cref="FrameworkElement"/> to bind to.</param>
		/// <seealso cref="Scheduler.Immediate"/>.
		[Obsolete("Specify dispatcher scheduler", true)]
		public GenericView(FrameworkElement control)
			: this(control, Scheduler.Immediate, false)
		{
		}

		/// <summary>
		/// Instantiates a new instance of <see cref="GenericView"/>.
		/// </summary>
		/// <param name="control">The instance of <see cref="FrameworkElement"/> to bind to.</param>
		/// <param name="dispatcher">The dispatcher to use.</param>
		/// <param name="alreadyLoaded">When set to true, this indicates that view is already <strong>loaded</strong>.</param>
		/// <seealso cref="Scheduler.Immediate"/>.
		public GenericView(FrameworkElement control, IScheduler dispatcher, bool alreadyLoaded = false)
			: this(control, dispatcher, dispatcher, alreadyLoaded)
		{
		}

		/// <summary>
		/// Instantiates a new instance of <see cref="GenericView"/>.
		/// </summary>
		/// <param name="control">The instance of <see cref="FrameworkElement"/> to bind to.</param>
		/// <param name="dispatcher">The dispatcher to use when invoking property changed events.</param>
		/// <param name="eventScheduler">The scheduler to use when invoking loaded/unloaded events.</param>
		/// <param name="alreadyLoaded">When set to true, this indicates that view is already <strong>loaded</strong>.</param>
		/// <seealso cref="Scheduler.Immediate"/>.
		[SuppressMessage("velnenex.Usage", "NV0006:DisposeRxSubscriptions", Justification = "Fire and forget pattern")]
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Should be refactored")]
		public GenericView(FrameworkElement control, IScheduler dispatcher, IScheduler eventScheduler, bool alreadyLoaded = false)
		{
			if (control == null)
			{
				throw new ArgumentNullException("control");
			}

			if (dispatcher == null)
			{
				throw new ArgumentNullException("dispatcher");
			}

			this.Dispatcher = dispatcher;
			// May be null, because only control and dispatcher are checked; the subject below then
			// receives a null scheduler.
			this._eventScheduler = eventScheduler;
			this._control = new WeakReference(control);
			this._loadedState = new ReplayOneSubject<bool>(this._eventScheduler);

			// An element that has already fired Loaded will not fire it again, so the caller seeds
			// the state here instead.
			if (alreadyLoaded)
			{
				this._loadedState.OnNext(true);
			}

			// Subscribes to the element's Loaded event on the dispatcher, because the handler must
			// be attached on the UI thread. The subscription is never disposed, so it lives as
			// long as the event source keeps it.
			Observable
				.FromEventPattern<RoutedEventHandler, RoutedEventArgs>(
					h => new RoutedEventHandler(h),
					h => this.Control.Loaded += h,
					h => this.Control.Maybe(p => p.Loaded -= h),
					this.Dispatcher //This one needs to be on the dispatcher to work.
					)
				.Subscribe(
					_ =>
					{
						this._loadedState.OnNext(true);
					},
					ex =>
					{
						this.Log().Error(ex);
					});

			// Unloaded pushes false into the same subject, so Loaded and Unloaded share one
			// ordered state stream.
			Observable
				.FromEventPattern<RoutedEventHandler, RoutedEventArgs>(
					h => new RoutedEventHandler(h),
					h => this.Control.Unloaded += h,
					h => this.Control.Maybe(p => p.Unloaded -= h),
					this.Dispatcher //This one needs to be on the dispatcher to work.
					)
				.Subscribe(
					_ =>
					{
						this._loadedState.OnNext(false);
					},
					ex =>
					{
						this.Log().Error(ex);
					});
		}

		/// <summary>
		/// Gets the <see cref="IScheduler">Dispatcher</see> to to use to interact with the UI.
		/// </summary>
		/// <value>The <see cref="IScheduler">Dispatcher</see> to to use to interact with the UI.</value>
		public IScheduler Dispatcher
		{
			get; private set;
		}

		/// <summary>
		/// Gets the adapted <see cref="FrameworkElement"/>.
		/// </summary>
		/// <value>The adapted control.</value>
		public FrameworkElement Control
		{
			get
			{
				// Null once the element has been collected. Callers that dereference this directly
				// will throw.
				return this._control.Target as FrameworkElement;
			}
		}

		/// <summary>
		/// Gets the view resources.
		/// </summary>
		/// <value>The view resources.</value>
		public IDictionary<object, object> Resources
		{
			get
			{
				// Returns the default value instead of throwing when the element has been
				// collected.
				return this.Control.SelectOrDefault(c =>
					c.Resources);
			}
		}

		/// <summary>
		/// Gets an observable which returns any time the underlying <see cref="Loaded"/> event is triggered.
		/// </summary>
		/// <value>A value indicating whether the view is loaded or not.</value>
		public IObservable<Unit> Loaded
		{
			// DistinctUntilChanged collapses repeated Loaded events into one emission per
			// transition to true. For example, the sequence true, true, false, true produces two
			// emissions.
			get { return this._loadedState.DistinctUntilChanged().WhereTrue().SelectUnit(); }
		}

		/// <summary>
		/// Gets an observable which returns any time the underlying <see cref="Unloaded"/> event is triggered.
		/// </summary>
		/// <value>A value indicating whether the view is unloaded or not.</value>
		public IObservable<Unit> Unloaded
		{
			get
			{
				// Same filtering as Loaded. An Unloaded arriving before any Loaded still emits,
				// because the first value always passes the distinct filter.
				return this._loadedState.DistinctUntilChanged().WhereFalse().SelectUnit();
			}
		}

		/// <summary>
		/// Returns any time the underlying <see cref="FrameworkElement.Loaded"/> event is triggered for a named element within view.
		/// </summary>
		/// <param name="name">Name of the element within view.</param>
		/// <returns>A value indicating when the named element within view has been loaded.</returns>
		public IObservable<Unit> GetLoadedForElementName(string name)
		{
			var control = this.Control;
			if (control == null)
			{
				// A collected view yields a sequence that never fires instead of an error.
				return Observable.Never<Unit>();
			}

			var frameworkElement = control.FindName(name) as FrameworkElement;
			if (frameworkElement == null)
			{
				// The element must be findable by name at call time; elements created later are
				// not seen.
				throw new ArgumentOutOfRangeException("name", "Control not found");
			}

			return Observable
				.FromEventPattern<RoutedEventHandler, RoutedEventArgs>(
					h => new RoutedEventHandler(h),
					h => frameworkElement.Loaded += h,
					h => frameworkElement.Loaded -= h,
					this.Dispatcher //This one needs to be on the dispatcher to work.
				)
				.Select(_ => Unit.Default);
		}

		/// <summary>
		/// Returns any time the underlying <see cref="FrameworkElement.Unloaded"/> event is triggered for a named element within view.
		/// </summary>
		/// <param name="name">Name of the element within view.</param>
		/// <returns>A value indicating when the named element within view has been unloaded.</returns>
		public IObservable<Unit> GetUnLoadedForElementName(string name)
		{
			// Mirrors GetLoadedForElementName, but for the Unloaded event.
			var control = this.Control;
			if (control == null)
			{
				return Observable.Never<Unit>();
			}

			var frameworkElement = control.FindName(name) as FrameworkElement;
			if (frameworkElement == null)
			{
				throw new ArgumentOutOfRangeException("name", "Control not found");
			}

			return Observable
				.FromEventPattern<RoutedEventHandler, RoutedEventArgs>(
					h => new RoutedEventHandler(h),
					h => frameworkElement.Unloaded += h,
					h => frameworkElement.Unloaded -= h,
					this.Dispatcher //This one needs to be on the dispatcher to work.
				)
				.Select(_ => Unit.Default);
		}
	}
}
