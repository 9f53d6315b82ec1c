/*
 * Attached properties that make an ItemsControl ask an IAsyncPagingCollectionView in its
 * DataContext for the next page when its ScrollViewer nears the end of its scroll range. Changing
 * AutoDetectOrientation, RemainingItems or Orientation hooks Loaded and Unloaded. On load,
 * StartPaging finds the ScrollViewer, builds an Rx pipeline fed by offset changes near the end and
 * by an initially unscrollable area, and stores the subscription in a private attached property.
 * Unloading disposes it, and a later property change rebuilds it only if one was active; when no
 * ScrollViewer exists yet, loading is retried after three seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Media;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Presentation.Light.Extensions.AVVM.Paging;
using velneNex.Umbrella.Views.Behaviors.MultiSources;
using velneNex.Umbrella.Views.Extensions;
using ObjectExtensions = velneNex.Umbrella.Extensions.ObjectExtensions;
using LogExtensions = velneNex.Umbrella.Logging.LogExtensions;

namespace velneNex.Umbrella.Views.Controls
{
    public class AutoLoadMoreBehavior
    {
	    /// <summary>
	    /// When true, HandleLoaded binds Orientation to the inverse of the first WrapGrid child's
	    /// Orientation, so a WrapGrid laid out Vertical makes paging follow the horizontal offset.
	    /// </summary>
	    public static readonly DependencyProperty AutoDetectOrientationProperty =
            DependencyProperty.RegisterAttached("AutoDetectOrientation", typeof (bool), typeof (AutoLoadMoreBehavior),
                                                new PropertyMetadata(false, OnRemainingItemsChanged));

        /// <summary>
        /// Threshold compared with the remaining scroll distance (extent minus viewport minus
        /// offset), in the ScrollViewer's own offset units, not in items.
        /// </summary>
        public static readonly DependencyProperty RemainingItemsProperty = DependencyProperty.RegisterAttached(
            "RemainingItems", typeof (int), typeof (AutoLoadMoreBehavior),
            new PropertyMetadataHelper(OnRemainingItemsChanged));

        /// <summary>
        /// Also picks which ScrollViewer property is observed, because StartPaging builds the name
        /// as orientation + "Offset", giving VerticalOffset or HorizontalOffset.
        /// </summary>
        public static readonly DependencyProperty OrientationProperty = DependencyProperty.RegisterAttached(
            "Orientation", typeof (Orientation), typeof (AutoLoadMoreBehavior),
            new PropertyMetadataHelper(OnRemainingItemsChanged, Orientation.Vertical));

        /// <summary>
        /// Optional x:Name of the element to watch; when null, the decorated control itself is
        /// searched for a ScrollViewer.
        /// </summary>
        public static readonly DependencyProperty ScrollSourceProperty = DependencyProperty.RegisterAttached(
            "ScrollSource", typeof (string), typeof (AutoLoadMoreBehavior), new PropertyMetadata(null));

        /// <summary>
        /// Upper bound on page requests issued per trigger when loaded pages still leave the
        /// viewport short of the threshold.
        /// </summary>
        public static readonly DependencyProperty MaxConsecutivePagesToLoadProperty =
            DependencyProperty.RegisterAttached("MaxConsecutivePagesToLoad", typeof(int), typeof(AutoLoadMoreBehavior),
                                                new PropertyMetadata(MaxConsecutivePagesToLoadNotSet));

		/// <summary>
		/// Sentinel equal to int.MinValue marking the property as unset, so the getter can fall
		/// back to the process-wide default.
		/// </summary>
		private const int MaxConsecutivePagesToLoadNotSet = unchecked((int)0x80000000);
		/// <summary>
		/// Process-wide fallback; null means one page per trigger.
		/// </summary>
		private static int? _defaultMaxConsecutivePagesToLoad;

		/// <summary>
		/// Only affects paging started afterwards, since StartPaging reads the effective value once
		/// when it builds the pipeline.
		/// </summary>
		public static void SetDefaultMaxConsecutivePagesLoad(int defaultValue)
		{
			_defaultMaxConsecutivePagesToLoad = defaultValue;
		}

		/// <summary>
		/// Holds the active pipeline per control; its presence is what tells
		/// OnRemainingItemsChanged that paging is already running.
		/// </summary>
		private static readonly DependencyProperty SubscriptionProperty =
            DependencyProperty.RegisterAttached("Subscription", typeof (IDisposable), typeof (AutoLoadMoreBehavior),
                                                new PropertyMetadata(null));

        public static bool GetAutoDetectOrientation(ItemsControl obj)
        {
            return (bool) obj.GetValue(AutoDetectOrientationProperty);
        }

        public static void SetAutoDetectOrientation(ItemsControl obj, bool value)
        {
            obj.SetValue(AutoDetectOrientationProperty, value);
        }

	    public static int GetRemainingItems(ItemsControl obj)
        {
            return (int) obj.GetValue(RemainingItemsProperty);
        }

        public static void SetRemainingItems(ItemsControl obj, int value)
        {
            obj.SetValue(RemainingItemsProperty, value);
        }

        public static Orientation GetOrientation(ItemsControl obj)
        {
            return (Orientation) obj.GetValue(OrientationProperty);
        }

        public static void SetOrientation(ItemsControl obj, Orientation value)
        {
            obj.SetValue(OrientationProperty, value);
        }

        public static string GetScrollSource(ItemsControl obj)
        {
            return (string) obj.GetValue(ScrollSourceProperty);
        }

        public static void SetScrollSource(ItemsControl obj, string value)
        {
            obj.SetValue(ScrollSourceProperty, value);
        }

        public static int GetMaxConsecutivePagesToLoad(ItemsControl obj)
        {
            var value = (int)obj.GetValue(MaxConsecutivePagesToLoadProperty);
			// Examples: unset with no default gives 1, unset with default 3 gives 3, and an
			// explicit 0 or negative value is raised to 1.
			return Math.Max(value == MaxConsecutivePagesToLoadNotSet ? (_defaultMaxConsecutivePagesToLoad??1) : value, 1);
        }

        public static void SetMaxConsecutivePagesToLoad(ItemsControl obj, int value)
        {
            obj.SetValue(MaxConsecutivePagesToLoadProperty, value);
        }

        private static IDisposable GetSubscription(DependencyObject obj)
        {
            return (IDisposable) obj.GetValue(SubscriptionProperty);
        }

        private static void SetSubscription(DependencyObject obj, IDisposable value)
        {
            obj.SetValue(SubscriptionProperty, value);
        }

        /// <summary>
        /// Shared change callback for AutoDetectOrientation, RemainingItems and Orientation.
        /// </summary>
        private static void OnRemainingItemsChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var control = sender as ItemsControl;
            if (control != null)
            {
                // Removing each handler before adding it keeps exactly one handler attached
                // however often the properties change.
                control.Loaded -= HandleLoaded;
                control.Loaded += HandleLoaded;
                control.Unloaded -= HandleUnloaded;
                control.Unloaded += HandleUnloaded;

                // Restarts only when a subscription existed, so changes made before the first
                // Loaded leave the start to HandleLoaded.
                if (DisposeSubscription(control)) StartPaging(control);
            }
        }

        /// <summary>
        /// Returns whether a subscription was actually disposed, which decides whether a property
        /// change restarts paging.
        /// </summary>
        private static bool DisposeSubscription(ItemsControl control)
        {
            IDisposable subscription = GetSubscription(control);
            if (subscription != null)
            {
                subscription.Dispose();
                control.ClearValue(SubscriptionProperty);
            }
            return subscription != null;
        }

        /// <summary>
        /// Returns false when no ScrollViewer can be found, which makes HandleLoaded schedule a
        /// retry.
        /// </summary>
        private static bool StartPaging(ItemsControl targetPresenter)
        {
            var log = LogExtensionPoint.Log(typeof(AutoLoadMoreBehavior));

            var scrollSource = GetScrollSource(targetPresenter);
            var maxConsecutivePagesToLoad = GetMaxConsecutivePagesToLoad(targetPresenter);

            // With a name, walks up the ancestors to the first one whose FindName resolves it and
            // takes that element; without one, uses the control itself.
            var srcObject = scrollSource.SelectOrDefault(s => targetPresenter
                .FindFirstParent<FrameworkElement>(p => p.FindName(scrollSource) != null).FindName(scrollSource),
                targetPresenter);

            var srcElement = srcObject as FrameworkElement;
            if (srcElement == null)
            {
                throw new Exception("Scroll source must be a ListViewBase");
            }
            // Low-priority UI-thread scheduler used for the timers and page requests below; its
            // error callback logs under the scroll source name.
            var dispatcher = new CoreDispatcherScheduler(srcElement.Dispatcher, CoreDispatcherPriority.Low).AsSafe(ex => LogExtensionPoint.Log<string>(scrollSource).Error("Error in DispatcherScheduler", ex));

			ScrollViewer sv;
            if (srcElement is ScrollViewer)
            {
                sv = srcElement as ScrollViewer;
            }
            else
            {
                // Depth-first search for the first descendant ScrollViewer, such as the one inside
                // a ListView template.
                sv = (ScrollViewer) FindElementRecursive(srcElement, typeof (ScrollViewer));
            }
            if (sv != null)
            {
	            var orientation = GetOrientation(targetPresenter);

                var offset = DependencyPropertyObserver<ScrollViewer, double>.Observe(sv, orientation + "Offset");

                var unloadedSubject = new Subject<Unit>();
                // Emits once immediately and once more after two seconds; content that does not
                // fill the viewport never scrolls, so these ticks are the only trigger in that
                // case.
                var emptyScroll = Observable.Interval(TimeSpan.FromSeconds(2), dispatcher)
                    .SelectUnit()
                    .Take(1)
                    .StartWith(dispatcher, Unit.Default)
                    .TakeUntil(unloadedSubject);

                switch (orientation)
                {
                    case Orientation.Vertical:
                        // Offset changes pass only when the new offset is within RemainingItems of
                        // the end.
                        offset = offset.Where(offset1 => IsMissingDataVertically(targetPresenter, sv, offset1.NewValue));
                        // The ticks count only when there is nothing to scroll.
                        emptyScroll = emptyScroll.Where(_ => sv.ScrollableHeight == 0d);
                        break;
                    case Orientation.Horizontal:
                        offset = offset.Where(offset1 => IsMissingDatasHorizontally(targetPresenter, sv, offset1.NewValue));
                        emptyScroll = emptyScroll.Where(_ => sv.ScrollableWidth == 0d);
                        break;
                }

                // Both trigger sources end when the scroll source element unloads.
                var unloaded = Observable.Merge(emptyScroll.SelectUnit(), offset.SelectUnit())
                    .TakeUntil(srcElement.ObserveUnloaded());

                // Each trigger is mapped to its own page-loading sequence; errors are logged only
                // when debug logging is enabled.
                var disp = unloaded.SelectMany(_ =>
                    {
                        // Used only for the debug message; -1 is logged when the ItemsSource type
                        // is not one CollectionCount recognizes.
                        var featureCount = CollectionCount(targetPresenter.ItemsSource);
                        if (log.IsDebugEnabled) log.DebugFormat("Reached end of ScrollViewer : Loading Next Page ({0} items before)", featureCount ?? -1);

                        // The viewer must be reached through a DataContextValue whose Data
                        // implements IAsyncPagingCollectionView; otherwise a single Unit is
                        // returned and nothing is loaded.
                        var viewer = (targetPresenter.DataContext as DataContextValue).SelectOrDefault(d => d.Data as IAsyncPagingCollectionView);

                        if (viewer == null)
                        {
                            if (log.IsDebugEnabled) log.DebugFormat("Warning : Could not find IAsyncPagingCollectionView, so cannot load next page.");
                            return Observable.Return(Unit.Default, dispatcher);
                        }
                        IObservable<Unit> nextPage;
                        // Requests the first page on the dispatcher scheduler.
                        nextPage = AsyncValue.DeferredStart(() => { viewer.GetNextPage(); }, dispatcher);

                        if (maxConsecutivePagesToLoad > 1)
                        {
                            // After the first request, each transition of viewer.Executing to
                            // false (a load finished) rechecks the current offset and requests
                            // another page while data is still missing, stopping at the first
                            // check that finds enough data or after max - 1 checks; with max 3, a
                            // trigger issues at most 3 requests.
                            nextPage = nextPage
                                    .SelectMany(_unit => viewer.Executing)
                                    .DistinctUntilChanged()
                                    .WhereFalse()
                                    .Take(maxConsecutivePagesToLoad - 1)
                                    .Select(_execution =>
                                        {
                                            // Reads the live offset rather than the triggering
                                            // value because the just-loaded page changed the
                                            // extent.
                                            var isMissingDatasBeforeLoadingNext = false;
                                            switch (orientation)
                                            {
                                                case Orientation.Vertical:
                                                    isMissingDatasBeforeLoadingNext = IsMissingDataVertically(targetPresenter, sv, sv.VerticalOffset);
                                                    break;
                                                case Orientation.Horizontal:
                                                    isMissingDatasBeforeLoadingNext = IsMissingDatasHorizontally(targetPresenter, sv, sv.HorizontalOffset);
                                                    break;
                                            }

                                            if (isMissingDatasBeforeLoadingNext)
                                            {
                                                if (log.IsDebugEnabled) log.DebugFormat("Loading page of ScrollViewer ended but still missing Datas : Loading Next Page");
                                                viewer.GetNextPage();
                                            }
                                            return isMissingDatasBeforeLoadingNext;
                                        })
                                    .TakeWhile(isMissingDatas => isMissingDatas)
                                    .SelectUnit();
                        }

                        return nextPage;
                    }).Subscribe(_ => { }, ex =>
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.Error("AutoLoadMoreBehavior exception", ex);
                            }
                        });
	            SetSubscription(targetPresenter, disp);
                return true;
            }
            return false;
        }

	    /// <summary>
	    /// Item count for logging, trying ICollection, ICollection&lt;object&gt; and
	    /// ICollectionPart in that order; null for anything else.
	    /// </summary>
	    private static int? CollectionCount(object something)
	    {
		    var coll = something as ICollection;
		    if (coll != null) return coll.Count;

		    var genColl = something as ICollection<object>;
		    if (genColl != null) return genColl.Count;

		    var multiSrc = something as ICollectionPart;
		    if (multiSrc != null) return multiSrc.Count;

		    return null;
	    }

	    /// <summary>
	    /// Example: ExtentHeight 2000, ViewportHeight 600, offset 1350 and RemainingItems 100 give
	    /// 50 &lt;= 100, so data is missing; at offset 1000 the distance is 400 and nothing loads.
	    /// </summary>
	    private static bool IsMissingDataVertically(ItemsControl targetPresenter, ScrollViewer sv, double offset)
	    {
		    return sv.ExtentHeight - sv.ViewportHeight - offset <= GetRemainingItems(targetPresenter);
	    }

	    /// <summary>
	    /// Horizontal counterpart of IsMissingDataVertically, using widths instead of heights.
	    /// </summary>
	    private static bool IsMissingDatasHorizontally(ItemsControl targetPresenter, ScrollViewer sv, double offset)
	    {
		    return sv.ExtentWidth - sv.ViewportWidth - offset <= GetRemainingItems(targetPresenter);
	    }

        /// <summary>
        /// Also called by the retry below with null arguments; sender is null once the weak
        /// reference's target has been collected.
        /// </summary>
        private static void HandleLoaded(object sender, RoutedEventArgs e)
        {
            if (sender == null) return;

            var itemsControl = (ItemsControl) sender;
            if (GetAutoDetectOrientation(itemsControl))
            {
                var wrapGrid = itemsControl.FindFirstChild<WrapGrid>();
                if (wrapGrid != null)
                {
                    itemsControl.SetBinding(OrientationProperty, new global::Windows.UI.Xaml.Data.Binding()
                        {
                            Converter = new InvertOrientationConverter(),
                            Path = new PropertyPath("Orientation"), Source = wrapGrid
                        });
                }
            }

            // Retries every three seconds until a ScrollViewer appears or the control is
            // collected; the weak reference keeps the pending retry from holding the control
            // alive.
            if (!StartPaging(itemsControl))
            {
                //Let time for ListView to init scroll viewer
                var wr = new WeakReference(sender);
                var dispatcher = new CoreDispatcherScheduler(itemsControl.Dispatcher, CoreDispatcherPriority.Low);
                dispatcher.Schedule(TimeSpan.FromSeconds(3), () => HandleLoaded(wr.Target, null));
            }
        }

        private static void HandleUnloaded(object sender, RoutedEventArgs e)
        {
            var control = (ItemsControl) sender;
            if (control != null)
            {
                DisposeSubscription(control);
            }
        }

        /// <summary>
        /// Returns the first descendant whose runtime type equals targetType exactly, checking each
        /// child before its subtree, or null when none matches.
        /// </summary>
        private static UIElement FindElementRecursive(FrameworkElement parent, Type targetType)
        {
            int count = VisualTreeHelper.GetChildrenCount(parent);
            UIElement returnElement = null;
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                    if (child.GetType() == targetType)
                    {
                        return child as UIElement;
                    }
                    returnElement = FindElementRecursive(VisualTreeHelper.GetChild(parent, i) as FrameworkElement, targetType);
                    if (returnElement != null)
                    {
                        return returnElement;
                    }
                }
            }
            return returnElement;
        }

        /// <summary>
        /// One-way converter mapping Vertical to Horizontal and Horizontal to Vertical; null maps
        /// to Horizontal.
        /// </summary>
        private class InvertOrientationConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, string language)
            {
                if (value == null) return Orientation.Horizontal;
                return (Orientation) value == Orientation.Vertical ? Orientation.Horizontal : Orientation.Vertical;
            }

            public object ConvertBack(object value, Type targetType, object parameter, string language)
            {
                throw new NotSupportedException();
            }
        }
    }
}
