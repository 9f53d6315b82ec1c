/*
 * Shows a media item inside a templated scroll viewer and can keep the zoom so the whole content
 * fits the viewport. ApplyConfiguration does the work. It runs once OnApplyTemplate has resolved
 * the parts, and again on every MediaItem change. It can reset zoom to MinZoomFactor. For
 * auto-shrink, it subscribes to size changes of the content and of the viewer, turns each into a
 * fit-to-viewport factor, and applies that factor as both the viewer's minimum and current zoom.
 * The subscription lives in a SerialDisposable, so each new configuration replaces the previous
 * one.
 */
namespace velneNex.Umbrella.Views.Controls
{
    using System;
    using System.Reactive;
    using System.Reactive.Concurrency;
    using System.Reactive.Disposables;
    using System.Reactive.Linq;
    using Windows.Foundation;
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Controls;
    using velneNex.Umbrella.Extensions;
    using velneNex.Umbrella.Presentation.Media;
    using velneNex.Umbrella.Views.Extensions;
    using Windows.UI.Xaml.Input;

    /// <summary>
    /// Both parts are optional. OnApplyTemplate substitutes a new ScrollViewer or Border for a
    /// missing one, so later code never meets a null part.
    /// </summary>
    [TemplatePart(Name = _scrollViewerPartName, Type = typeof(ScrollViewer))]
    [TemplatePart(Name = _scrollViewerContentPartName, Type = typeof(FrameworkElement))]
    public class MediaItemsViewerItem : Control
    {
        private const string _scrollViewerPartName = "PART_ScrollViewer";
        private const string _scrollViewerContentPartName = "PART_ScrollViewerContentRoot";

        /// <summary>
        /// Every MediaItem change calls ApplyConfiguration. A new item therefore gets a zoom reset
        /// and a fresh auto-shrink subscription.
        /// </summary>
        public static readonly DependencyProperty MediaItemProperty = DependencyProperty
            .Register(
                "MediaItem",
                typeof(object),
                typeof(MediaItemsViewerItem),
                new PropertyMetadata(
                    default(IMediaItem),
                    (snd, e) => ((MediaItemsViewerItem)snd).ApplyConfiguration()));

        public static readonly DependencyProperty IsAutoResetScrollEnabledProperty = DependencyProperty
            .Register(
                "IsAutoResetScrollEnabled",
                typeof(bool),
                typeof(MediaItemsViewerItem),
                new PropertyMetadata(true));

        public static readonly DependencyProperty IsAutoShrinkEnabledProperty = DependencyProperty
            .Register(
                "IsAutoShrinkEnabled",
                typeof(bool),
                typeof(MediaItemsViewerItem),
                new PropertyMetadata(true));

        public static readonly DependencyProperty MaxZoomFactorProperty = DependencyProperty
            .Register(
                "MaxZoomFactor",
                typeof(float),
                typeof(MediaItemsViewerItem),
                new PropertyMetadata(10F));

        public static readonly DependencyProperty MinZoomFactorProperty = DependencyProperty
            .Register(
                "MinZoomFactor",
                typeof(float),
                typeof(MediaItemsViewerItem),
                new PropertyMetadata(1F));

        /// <summary>
        /// Assigning a new Disposable disposes the previous subscription first. Assigning null,
        /// when auto-shrink is off, just ends it.
        /// </summary>
        private readonly SerialDisposable _subscription = new SerialDisposable();

        private ScrollViewer _scrollViewer;
        private FrameworkElement _scrollViewerContent;
        /// <summary>
        /// Stays false until OnApplyTemplate has filled the part fields. ApplyConfiguration checks
        /// it so that a MediaItem set before templating does not touch null fields.
        /// </summary>
        private bool _isReady;
        private IScheduler _dispatcher;

        public MediaItemsViewerItem()
        {
            DefaultStyleKey = typeof(MediaItemsViewerItem);
        }

        public IMediaItem MediaItem
        {
            get { return (IMediaItem)GetValue(MediaItemProperty); }
            set { SetValue(MediaItemProperty, value); }
        }

        public bool IsAutoResetScrollEnabled
        {
            get { return (bool)GetValue(IsAutoResetScrollEnabledProperty); }
            set { SetValue(IsAutoResetScrollEnabledProperty, value); }
        }

        public bool IsAutoShrinkEnabled
        {
            get { return (bool)GetValue(IsAutoShrinkEnabledProperty); }
            set { SetValue(IsAutoShrinkEnabledProperty, value); }
        }

        public float MaxZoomFactor
        {
            get { return (float)GetValue(MaxZoomFactorProperty); }
            set { SetValue(MaxZoomFactorProperty, value); }
        }

        public float MinZoomFactor
        {
            get { return (float)GetValue(MinZoomFactorProperty); }
            set { SetValue(MinZoomFactorProperty, value); }
        }

        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _scrollViewer = GetTemplateChild(_scrollViewerPartName) as ScrollViewer ?? new ScrollViewer();
            _scrollViewerContent = GetTemplateChild(_scrollViewerContentPartName) as FrameworkElement ?? new Border();

            // The scheduler and the ready flag must be set before ApplyConfiguration, which uses
            // both. This call also applies any MediaItem assigned before the template existed.
            _dispatcher = new CoreDispatcherScheduler(Dispatcher).AsSafe();
            _isReady = true;
            ApplyConfiguration();
        }

        private void ApplyConfiguration()
        {
            if (!_isReady)
            {
                return;
            }

            if (IsAutoResetScrollEnabled)
            {
                _scrollViewer.ZoomToFactor(MinZoomFactor);
            }

            if (IsAutoShrinkEnabled)
            {
                // The content stream first emits a factor from the content's current actual size
                // on the dispatcher. It then emits one per content resize, but only until the
                // first manipulation starts, so once the user pinches or pans, content resizes
                // stop refitting. Viewer resizes are not cut off that way; each one recomputes
                // from the content's actual size.
                _subscription.Disposable = Observable.Merge(
                        _scrollViewerContent.ObserveSizeChanged()
                            .TakeUntil(_scrollViewerContent.ObserveManipulationStarted())
                            .Select(args => this.CalculateZoomFactor(args.EventArgs.NewSize))
                            .StartWith(() => this.CalculateZoomFactor(this._scrollViewerContent.ActualWidth, this._scrollViewerContent.ActualHeight), this._dispatcher),
                        this._scrollViewer.ObserveSizeChanged().Select(_ => this.CalculateZoomFactor(this._scrollViewerContent.ActualWidth, this._scrollViewerContent.ActualHeight)),
                        this._dispatcher)
                    .Do(factor =>
                    {
                        // The minimum is raised first so the user cannot zoom out below the fit.
                        // The jump to that factor follows.
                        this._scrollViewer.MinZoomFactor = factor;
                        this._scrollViewer.ZoomToFactor(factor);
                    })
                    .SubscribeToElement(
                        this,
                        _ => { },
                        e => this.Log().Error("Auto shrink subscription failed", e),
                        () => { },
                        SubscribeToElementOptions.All);
            }
            else
            {
                // With auto-shrink off, only the subscription ends; the viewer keeps whatever
                // MinZoomFactor it was last given.
                _subscription.Disposable = null;
            }
        }

        private float CalculateZoomFactor(Size size)
        {
            return CalculateZoomFactor(size.Width, size.Height);
        }

        /// <summary>
        /// Calculates an optimal min zoom factor not to show unwanted blank space around the preview
        /// </summary>
        private float CalculateZoomFactor(double extentWidth, double extentHeight)
        {
            // Each axis is 1 unless the extent exceeds the viewport, and the smaller axis wins, so
            // content is shrunk but never enlarged. Example: viewport 800x600 with content
            // 1600x900 gives zoomX 0.5 and zoomY about 0.667, so the result is 0.5. A zero extent
            // yields 1.
            var zoomX = 1d;
            var viewportWidth = this._scrollViewer.ViewportWidth;
            if (extentWidth > viewportWidth)
            {
                zoomX = viewportWidth / extentWidth;
            }

            var zoomY = 1d;
            var viewportHeight = this._scrollViewer.ViewportHeight;
            if (extentHeight > viewportHeight)
            {
                zoomY = viewportHeight / extentHeight;
            }

            return (float)Math.Min(zoomX, zoomY);
        }
    }
}
