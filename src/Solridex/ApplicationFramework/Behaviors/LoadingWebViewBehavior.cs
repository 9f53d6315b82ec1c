using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Views.Behaviors;

namespace ApplicationFramework.Behaviors
{
    /// <summary>
    /// While loading, this behavior hides a WebView until the content
    /// has been loaded, and sets the value of a passed property to 
    /// indicate if there's loading in progress. By design, this
    /// behavior only works with WebViews implemented in WinRT and
    /// not with WebViews that derive from WebBrowser.
    /// </summary>
    public class LoadingWebViewBehavior : BehaviorBase<WebView>
    {
        public bool IsLoading
        {
            get { return (bool)GetValue(IsLoadingProperty); }
            set { SetValue(IsLoadingProperty, value); }
        }
        /// <summary>
        /// Identifies the <see cref="IsLoading"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsLoadingProperty =
            DependencyProperty.Register(
                "IsLoading",
                typeof(bool),
                typeof(LoadingWebViewBehavior),
                new PropertyMetadata(default(bool)));

        public Uri Source
        {
            get { return (Uri)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }
        /// <summary>
        /// Identifies the <see cref="Source"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register(
            "Source", 
            typeof (Uri), 
            typeof (LoadingWebViewBehavior), 
            new PropertyMetadata(null, OnSourceChanged));

        /// <summary>
        /// Pushes a new Source into an attached WebView. Before attach, or when Source is cleared
        /// to null, the WebView is left as is; Attach copies the pending value later.
        /// </summary>
        private static void OnSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var behavior = d as LoadingWebViewBehavior;
            if (behavior.AssociatedObject != null && behavior.Source != null)
            {
                behavior.AssociatedObject.Source = behavior.Source;
            }
        }

        public bool IsInError
        {
            get { return (bool)GetValue(IsInErrorProperty); }
            set { SetValue(IsInErrorProperty, value); }
        }
        /// <summary>
        /// Identifies the <see cref="IsInError"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsInErrorProperty =
            DependencyProperty.Register(
                "IsInError",
                typeof(bool),
                typeof(LoadingWebViewBehavior),
                new PropertyMetadata(default(bool)));

        protected override IDisposable Attach()
        {
            // A Source already set on the WebView itself takes precedence over the behavior's
            // Source.
            if (AssociatedObject.Source == null && Source != null)
            {
                AssociatedObject.Source = Source;
            }
            // Set the opacity to something > 0 to make sure that the view is rendered.
            // The expectation of the user a style for the WebView sets the opacity to 0,
            // to hide the view, the behavior will set it back to 1 at the right moment.
            // (we can't set it 1 directly; there seems to be a bug on WP where, when
            // some content has already been rendered, WebView doesn't repaint.)
            AssociatedObject.Opacity = 0.0001f;
            // Loading starts as true on attach, so the view stays hidden until LoadCompleted or
            // NavigationFailed arrives.
            IsLoading = true;
            var subscriptions = new CompositeDisposable();
            // All three subscriptions share one CompositeDisposable, so detaching the behavior
            // unhooks every WebView handler together.
            ObserveNavigationFailed(subscriptions);
            ObserveLoadCompleted(subscriptions);
            ObserveNavigationStarting(subscriptions);
            return subscriptions;
        }

        private void ObserveNavigationStarting(CompositeDisposable subscriptions)
        {
            // Each new navigation (a link, or a later Source change) hides the page again and
            // clears any earlier error.
            Observable.FromEventPattern<TypedEventHandler<WebView, WebViewNavigationStartingEventArgs>, WebViewNavigationStartingEventArgs>(
                h => AssociatedObject.NavigationStarting += h,
                h => AssociatedObject.NavigationStarting -= h,
                DispatcherScheduler)
                .Subscribe(
                    _ =>
                    {
                        UpdateLoadingState(true, false);
                    },
                    e =>
                    {
                        // Errors in the event stream are only logged, so loading state is not
                        // updated by these callbacks.
                        this.Log().Error("An error occurred in LoadingWebViewBehavior NavigationStarting subscription.");
                    })
                .DisposeWith(subscriptions);
        }

        private void ObserveLoadCompleted(CompositeDisposable subscriptions)
        {
            Observable.FromEventPattern<LoadCompletedEventHandler, NavigationEventArgs>(
              h => AssociatedObject.LoadCompleted += h,
              h => AssociatedObject.LoadCompleted -= h,
              DispatcherScheduler)
              .Subscribe(
                  _ =>
                  {
                      UpdateLoadingState(false, false);
                  },
                  e =>
                  {
                      this.Log().Error("An error occurred in LoadingWebViewBehavior LoadCompleted subscription.");
                  })
              .DisposeWith(subscriptions);
        }

        private void ObserveNavigationFailed(CompositeDisposable subscriptions)
        {
            Observable.FromEventPattern<WebViewNavigationFailedEventHandler, WebViewNavigationFailedEventArgs>(
              h => AssociatedObject.NavigationFailed += h,
              h => AssociatedObject.NavigationFailed -= h,
              DispatcherScheduler)
              .Subscribe(
                  _ =>
                  {
                      // A failed navigation leaves the page hidden with IsLoading false and
                      // IsInError true, so the screen can show an error in place of partial
                      // content.
                      UpdateLoadingState(false, true);
                  },
                  e =>
                  {
                      this.Log().Error("An error occurred in LoadingWebViewBehavior NavigationFailed subscription.");
                  })
              .DisposeWith(subscriptions);
        }

        /// <summary>
        /// Opacity is 1 only when loading has finished without error. In every other state it keeps
        /// the near-zero value, so the WebView still renders but cannot be seen.
        /// </summary>
        private void UpdateLoadingState(bool isLoading, bool isError)
        {
            AssociatedObject.Opacity = (isError || isLoading) ? 0.0001f : 1;
            IsLoading = isLoading;
            IsInError = isError;
        }
    }
}
