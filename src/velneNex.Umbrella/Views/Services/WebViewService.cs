/*
 * Tracks WebView controls in a list of weak references and can cover each one with a Rectangle
 * painted by a WebViewBrush, then hide the real control. Setting the IsGloballyPublished attached
 * property subscribes to the view's Loaded and Unloaded events, which add it to the list and
 * remove it. These subscriptions are kept in a private attached property that disposes its
 * previous value. RemoveAllWebViewsFromTop reads the tracked views through a scheduler and
 * replaces each visible one. It returns one disposable that restores them all. How the real view
 * is hidden depends on its ReplacementMode and on the type of its parent panel.
 */
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Disposables;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;

using velneNex.Umbrella.Patterns.Sources;
using velneNex.Umbrella.Validation;
using velneNex.Umbrella.Views.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Shapes;
using velneNex.Umbrella.Views.Controls;
using velneNex.Umbrella.Equality;
using System.Reactive;

namespace velneNex.Umbrella.Views.Services
{
	/// <summary>
	/// Helpers used to enhance interactions with <see cref="WebView"/>.
	/// </summary>
	public static class WebViewService
	{
		private static ILog _log;
		private static ILog Log
		{
			get { return Lazy.Get(ref _log, () => LogManager.GetLogger(nameof(WebViewService))); }
		}
		/// <summary>
		/// Weak references mean tracking never keeps a WebView alive; GetList creates the list on
		/// first use.
		/// </summary>
		private static readonly ThreadLocalSource<List<WeakReference<WebView>>> _webViews = new ThreadLocalSource<List<WeakReference<WebView>>>();
		/// <summary>
		/// Used to skip a view that is already listed and to find a view's entry when it unloads.
		/// </summary>
		private static readonly WeakReferenceEqualityComparer<WebView> _comparer = new WeakReferenceEqualityComparer<WebView>();
		/// <summary>
		/// In Auto mode, only these exact types select Intelligent replacement; the check uses
		/// GetType, so a subclass of Grid falls back to Immediate.
		/// </summary>
		public static Type[] WellKnownIntelligentPanelTypes = new Type[]
			{
				typeof (Grid),
				typeof (Canvas),
				typeof (SuperpositionPanel)
			};

		/// <summary>
		/// Defines if the WebView instance should be published into the WebViewService or not.
		/// </summary>
		public static readonly DependencyProperty IsGloballyPublishedProperty =
			DependencyProperty.RegisterAttached("IsGloballyPublished", typeof(bool), typeof(WebViewService), new PropertyMetadata(false, OnIsGloballyPublishedChanged));

		public static void SetIsGloballyPublished(WebView webView, bool isEnabled)
		{
			webView.SetValue(IsGloballyPublishedProperty, isEnabled);
		}

		public static bool GetIsGloballyPublished(WebView webView)
		{
			return (bool)webView.GetValue(IsGloballyPublishedProperty);
		}

		public static readonly DependencyProperty ReplacementModeProperty =
			DependencyProperty.RegisterAttached("ReplacementMode", typeof(WebViewReplacementMode), typeof(WebViewService), new PropertyMetadata(WebViewReplacementMode.Auto));

		public static void SetReplacementMode(WebView webView, WebViewReplacementMode value)
		{
			webView.SetValue(ReplacementModeProperty, value);
		}

		public static WebViewReplacementMode GetReplacementMode(WebView webView)
		{
			return (WebViewReplacementMode)webView.GetValue(ReplacementModeProperty);
		}

		/// <summary>
		/// When the property is set to false, sub stays null, and storing null disposes the Loaded
		/// and Unloaded subscriptions made earlier.
		/// </summary>
		private static void OnIsGloballyPublishedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var webView = (WebView)d;
			var isEnabled = (bool)e.NewValue;

			CompositeDisposable sub = null;
			if (isEnabled)
			{
				sub = new CompositeDisposable(2);

				// StartWith publishes the view at once, so a view that is already loaded is
				// tracked without waiting for another Loaded event.
				webView
					.ObserveLoaded()
					.Select(args => (WebView)args.Sender)
					.StartWith(Scheduler.Immediate, webView)
					.Do(wv => GetList().AddDistinct(new WeakReference<WebView>(wv), _comparer))
					.Subscribe(wv => { }, err => Log.Error("Publish WebView subscription failed", err))
					.DisposeWith(sub);

				// Only removes the entry; if the view loads again, the first subscription adds it
				// back.
				webView
					.ObserveUnloaded()
					.Select(args => (WebView)args.Sender)
					.Do(wv => GetList().Remove(wRef => _comparer.Equals(wRef, wv)))
					.Subscribe(wv => { }, err => Log.Error("Remove WebView subscription failed", err))
					.DisposeWith(sub);
			}

			webView.SetValue(SubscriptionProperty, sub);
		}

		private static List<WeakReference<WebView>> GetList()
		{
			var cur = _webViews.Value;
			if (cur == null)
			{
				_webViews.Value = cur = new List<WeakReference<WebView>>();
			}
			return cur;
		}

		/// <summary>
		/// Wraps the dispatcher in a scheduler so the list is read through the overload below.
		/// </summary>
		internal static IAsyncValue<WebView[]> GetWebViews(this CoreDispatcher dispatcher)
		{
			return GetWebViews(new CoreDispatcherScheduler(dispatcher).AsSafe());
		}

		/// <summary>
		/// Defers the synchronous GetWebViews to the given scheduler and exposes its result as an
		/// IAsyncValue.
		/// </summary>
		internal static IAsyncValue<WebView[]> GetWebViews(IScheduler dispatcher)
		{
			return AsyncValue
				.DeferredStart(
					GetWebViews,
					dispatcher);
		}

		/// <summary>
		/// Entries whose target has been collected are skipped but stay in the list.
		/// </summary>
		internal static WebView[] GetWebViews()
		{
			return _webViews
				.Value
				.Safe()
				.Select(weak =>
				{
					WebView target;
					var success = weak.TryGetTarget(out target);
					return new {WebView = target, Sucess = success};
				})
				.Where(x => x.Sucess)
				.Select(x => x.WebView)
				.ToArray();
		}

		public static IAsyncValue<IDisposable> RemoveAllWebViewsFromTop(this CoreDispatcher dispacther)
		{
			return RemoveAllWebViewsFromTop(new CoreDispatcherScheduler(dispacther).AsSafe());
		}

		public static IAsyncValue<IDisposable> RemoveAllWebViewsFromTop(IScheduler dispatcher)
		{
			return AsyncValue
				.DeferredStart(
					RemoveAllWebViewsFromTop,
					dispatcher);
		}

		/// <summary>
		/// Views that are already collapsed are skipped, for example those hidden by an earlier
		/// immediate replacement. The filter is materialised before any replacement runs.
		/// </summary>
		public static IDisposable RemoveAllWebViewsFromTop()
		{
			return new CompositeDisposable(
				GetWebViews()
					.Where(wv => wv.Visibility == Visibility.Visible)
					.ToArray()
					.Select(RemoveFromTop));
		}

		/// <summary>
		/// The change callback disposes the old value, so replacing or clearing the property tears
		/// down the previous subscriptions.
		/// </summary>
		private static readonly DependencyProperty SubscriptionProperty =
			DependencyProperty.RegisterAttached("Subscription", typeof(IDisposable), typeof(WebViewService), new PropertyMetadata(null, (snd, e) => e.OldValue.TryDispose()));

		/// <summary>
		/// Typed as object because it holds the replacement factory; the same dispose-on-change
		/// rule applies.
		/// </summary>
		private static readonly DependencyProperty BrushReplacementSubscriptionProperty =
			DependencyProperty.RegisterAttached("BrushReplacementSubscription", typeof(object), typeof(WebViewService), new PropertyMetadata(null, (snd, e) => e.OldValue.TryDispose()));

		/// <summary>
		/// The first call creates a factory around InternalReplaceByBrush and caches it on the
		/// view. Later calls reuse that factory, and each call returns a disposable from it.
		/// </summary>
		public static IDisposable RemoveFromTop(this WebView webView)
		{
			var subscription = webView.GetValue(BrushReplacementSubscriptionProperty) as MultipleRefCountDisposableFactory<IDisposable>;
			if (subscription == null)
			{
				subscription = new MultipleRefCountDisposableFactory<IDisposable>(() => InternalReplaceByBrush(webView));
				webView.SetValue(BrushReplacementSubscriptionProperty, subscription);
			}

			return subscription.CreateDisposable();
		}

		/// <summary>
		/// Replaces webView by a brush, relaying on built-in and undocumented behavior.
		/// </summary>
		public static IDisposable InternalReplaceByBrush(WebView webView)
		{
			// With no parent Panel there is nowhere to insert a rectangle, so the view is only
			// collapsed, and disposing makes it visible again.
			var panel = webView.FindFirstParent<Panel>();

			if (panel == null)
			{
				webView.Visibility = Visibility.Collapsed;

				return new DisposableAction(() => webView.Visibility = Visibility.Visible);
			}

			var replacement = new WebViewBrush();
			// Note that we cannot safely access the control visual from outside of the UI thread, so
			// we don't provide any kind of configuration parameters.
			replacement.SetSource(webView);
			// Copies the rendered size, alignment and margin so the rectangle fills the same slot;
			// a 400 by 300 view gets a 400 by 300 rectangle.
			var fake = new Rectangle
				{
					Fill = replacement,
					Width = webView.ActualWidth,
					Height = webView.ActualHeight,
					HorizontalAlignment = webView.HorizontalAlignment,
					VerticalAlignment = webView.VerticalAlignment,
					Margin = webView.Margin
				};
			// Grid and Canvas placement is copied from the view's attached properties; under other
			// panels only size, alignment and margin carry over.
			if (panel is Grid)
			{
				fake.SetValue(Grid.RowProperty, webView.GetValue(Grid.RowProperty));
				fake.SetValue(Grid.RowSpanProperty, webView.GetValue(Grid.RowSpanProperty));
				fake.SetValue(Grid.ColumnProperty, webView.GetValue(Grid.ColumnProperty));
				fake.SetValue(Grid.ColumnSpanProperty, webView.GetValue(Grid.ColumnSpanProperty));
			}
			else if (panel is Canvas)
			{
				fake.SetValue(Canvas.LeftProperty, webView.GetValue(Canvas.LeftProperty));
				fake.SetValue(Canvas.TopProperty, webView.GetValue(Canvas.TopProperty));
				fake.SetValue(Canvas.ZIndexProperty, webView.GetValue(Canvas.ZIndexProperty));
			}

			// IndexOf returns -1 when the view sits deeper than a direct child, for example inside
			// a Border, and then the rectangle is appended. Otherwise it is inserted just before
			// the view.
			var insertIndex = panel.Children.IndexOf(webView);

			if (insertIndex >= 0)
			{
				panel.Children.Insert(insertIndex, fake);
			}
			else
			{
				// Add at the end of collection
				panel.Children.Add(fake);
			}

			// Picks the mode and runs it at once, returning the disposable that undoes the
			// replacement.
			return GetReplacementMethod(webView, fake, panel)();
		}

		private static Func<IDisposable> GetReplacementMethod(WebView webView, FrameworkElement replacement, Panel panel)
		{
			var replacementMode = GetReplacementMode(webView);

			// The auto mode is the default when WebViewService is used
			if (replacementMode == WebViewReplacementMode.Auto)
			{
				// For example, a Canvas parent resolves to Intelligent and a StackPanel parent to
				// Immediate.
				replacementMode = WellKnownIntelligentPanelTypes
					.Contains(panel.GetType())
					? WebViewReplacementMode.Intelligent
					: WebViewReplacementMode.Immediate;
			}

			switch (replacementMode)
			{
				case WebViewReplacementMode.Immediate:
					return () => ImmediateReplace(webView, replacement, panel);

				case WebViewReplacementMode.Intelligent:
					return () => IntelligentReplace(webView, replacement, panel);

				// Any value outside Immediate and Intelligent, after Auto is resolved, throws.
				default:
					throw new ArgumentOutOfRangeException(nameof(replacementMode), "Unlnown web view replacement mode");
			}
		}

		/// <summary>
		/// Collapses the view at once; disposing shows it again and takes the rectangle out of the
		/// panel.
		/// </summary>
		private static IDisposable ImmediateReplace(WebView webView, FrameworkElement replacement, Panel panel)
		{
			webView.Visibility = Visibility.Collapsed;

			return new DisposableAction(() =>
			{
				webView.Visibility = Visibility.Visible;
				panel.Children.Remove(replacement);
			});
		}

		private static IDisposable IntelligentReplace(WebView webView, FrameworkElement replacement, Panel panel)
		{
			var scheduler = new CoreDispatcherScheduler(webView.Dispatcher).AsSafe();

			// Keeps the view visible until the rectangle's first Loaded event, then collapses it
			// on the view's dispatcher.
			var hideWebView = replacement
				.ObserveLoaded()
				.Take(1)
				.ObserveOn(scheduler)
				.Do(_ => webView.Visibility = Visibility.Collapsed)
				.Subscribe(
					_ => { },
					e => Log.Error("Failed to hide web view", e));

			var showWebView = new DisposableAction(() =>
			{
				webView.Visibility = Visibility.Visible;
				panel.Children.Remove(replacement);
			});

			// CompositeDisposable disposes in order, so a hide that is still pending is cancelled
			// before the view is shown and the rectangle removed.
			return new CompositeDisposable(hideWebView, showWebView);
		}
	}
}
