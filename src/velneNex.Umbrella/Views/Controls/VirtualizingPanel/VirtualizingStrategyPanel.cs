/*
 * A Panel that virtualizes the items of its owning ItemsControl and leaves layout to a pluggable
 * IVirtualizingPanelStrategy. The first measure pass runs Init, which finds the ScrollViewer,
 * ScrollContentPresenter, ItemsPresenter and ItemsControl above the panel, starts the strategy,
 * and subscribes to scroll offsets, sizes, padding and item changes. Each measure re-estimates the
 * extent through the strategy when the item count, viewport or a flag changes. It then asks the
 * strategy to lay out a zone made of the viewport plus preload pages, and loads or unloads items
 * so the view matches that layout. A Strategy change runs a small state machine that scrolls back
 * to the item that was at the top left once the new extent has settled.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Runtime.CompilerServices;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Services.Diagnostics;
using velneNex.Umbrella.Views.Extensions;
using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Markup;

namespace velneNex.Umbrella.Views.Controls.VirtualizingPanel
{
    /// <summary>
    /// Declaring Strategy as the content property lets XAML give the strategy as the panel's child
    /// element.
    /// </summary>
    [ContentProperty(Name = "Strategy")]
    public class VirtualizingStrategyPanel
        : Panel,
        IUmbrellaScrollInfo
    {
        /// <summary>
        /// The change callback reaches OnStrategyChanged, which acts only after Init; before that,
        /// Init reads Strategy itself and throws if it is null.
        /// </summary>
        public static readonly DependencyProperty StrategyProperty = DependencyProperty.Register(
            "Strategy",
            typeof(IVirtualizingPanelStrategy),
            typeof(VirtualizingStrategyPanel),
            new PropertyMetadata(null, (snd, e) => ((VirtualizingStrategyPanel)snd).OnStrategyChanged((IVirtualizingPanelStrategy)e.NewValue)));

        public IVirtualizingPanelStrategy Strategy
        {
            get { return (IVirtualizingPanelStrategy)GetValue(StrategyProperty); }
            set { SetValue(StrategyProperty, value); }
        }

        /// <summary>
        /// Counted in viewport sizes, not pixels: the default 2.0 preloads two viewports before the
        /// visible one on each scrollable axis (see GetRenderingZone).
        /// </summary>
        public static readonly DependencyProperty PreviousPagePreloadProperty
            = DependencyProperty.Register("PreviousPagePreload", typeof(double), typeof(VirtualizingStrategyPanel), new PropertyMetadata(2.0));

        public double PreviousPagePreload
        {
            get { return (double)GetValue(PreviousPagePreloadProperty); }
            set { SetValue(PreviousPagePreloadProperty, value); }
        }

        public static readonly DependencyProperty AfterPagePreloadProperty
            = DependencyProperty.Register("AfterPagePreload", typeof(double), typeof(VirtualizingStrategyPanel), new PropertyMetadata(2.0));

        public double AfterPagePreload
        {
            get { return (double)GetValue(AfterPagePreloadProperty); }
            set { SetValue(AfterPagePreloadProperty, value); }
        }

        /// <summary>
        /// Both are SerialDisposable, so assigning a new Disposable, or null in UnInit, disposes
        /// the previous subscriptions.
        /// </summary>
        private readonly SerialDisposable _subscriptions;
        private readonly SerialDisposable _strategySubscription;
        /// <summary>
        /// Every offset change is pushed here and rate-limited before it becomes an
        /// InvalidateArrange on the dispatcher.
        /// </summary>
        private readonly Subject<Unit> _scrollingRenderRequestSubject;

        private bool _isInitialized;

        private ScrollContentPresenter _scrollContentPresenter;
        private ItemsPresenter _itemsPresenter;
        private ItemsControl _itemsControl;

        private IDisposableScheduler _dispatcher;

        private Size _viewPortSize;
        /// <summary>
        /// Together with _viewPortSize and _shouldReCalculateTotalSize, this is one of the inputs
        /// UpdateExtentSize compares to decide whether the strategy must re-estimate the extent.
        /// </summary>
        private int _lastMeasureItemsCount;
        private bool _shouldReCalculateTotalSize;
        private Size _extentSize;
        /// <summary>
        /// Caches the strategy's layout for one zone; setting it to null forces
        /// GetRenderingOperation to ask the strategy again.
        /// </summary>
        private RenderingOperation _renderingOperation;

        /// <summary>
        /// The summed size of the presenter's other children and the presenter's padding are
        /// subtracted from the scroll offsets in GetRenderingZone, giving an offset measured inside
        /// this panel.
        /// </summary>
        private Size _itemsPresenterOtherItemsSize;
        private Thickness _itemsPresenterPadding;

        /// <summary>
        /// Captured when the strategy changes and consumed once by UpdateScrolling.
        /// </summary>
        private VirtualizedItem _topLeftItem;
        private StrategyChangmentStep _strategyChangementState;

        #region IUmbrellaScrollInfo implementation

        /// <summary>
        /// These forward to the ScrollContentPresenter found by Init, so they only work while the
        /// panel is initialized.
        /// </summary>
        public bool CanHorizontallyScroll
        {
            get { return _scrollContentPresenter.CanHorizontallyScroll; }
            set { _scrollContentPresenter.CanHorizontallyScroll = value; }
        }

        public bool CanVerticallyScroll
        {
            get { return _scrollContentPresenter.CanVerticallyScroll; }
            set { _scrollContentPresenter.CanVerticallyScroll = value; }
        }

        public double ExtentWidth
        {
            get { return _extentSize.Width; }
        }

        public double ExtentHeight
        {
            get { return _extentSize.Height; }
        }

        /// <summary>
        /// The right padding is taken off the owner's viewport and the result is clamped at zero;
        /// ViewportHeight does the same with the bottom padding.
        /// </summary>
        public double ViewportWidth
        {
            get { return Math.Max(0, ScrollOwner.ViewportWidth - _itemsPresenterPadding.Right); }
        }

        public double ViewportHeight
        {
            get { return Math.Max(0, ScrollOwner.ViewportHeight - _itemsPresenterPadding.Bottom); }
        }

        public double HorizontalOffset { get; private set; }

        public double VerticalOffset { get; private set; }

        public ScrollViewer ScrollOwner { get; private set; }

        public Virtualizer Virtualizer { get; private set; }

        public TimeSpan ScrollingRenderMinDelay { get; set; }

        public double ScrollingUpdateMinValue { get; set; }

        /// <summary>
        /// Only stores the offset and requests a re-arrange; the ScrollViewer itself is moved only
        /// by UpdateScrolling.
        /// </summary>
        public void SetHorizontalOffset(double offset)
        {
            HorizontalOffset = offset;
            _scrollingRenderRequestSubject.OnNext();
        }

        public void SetVerticalOffset(double offset)
        {
            VerticalOffset = offset;
            _scrollingRenderRequestSubject.OnNext();
        }
        #endregion
        #region Private methods

        /// <summary>
        /// Called on every measure pass, so the flag makes it run once until UnInit clears it. It
        /// throws InvalidOperationException when any required ancestor or the strategy is missing,
        /// and it starts the strategy before the hooks so they can rely on it.
        /// </summary>
        private void Init()
        {
            if (_isInitialized)
            {
                return;
            }

            #region Init Dispatcher

            if (_dispatcher == null)
            {
                // This scheduler is what the scroll pipeline uses with ObserveOn to get back to
                // the UI thread.
                _dispatcher = new CoreDispatcherScheduler(Dispatcher).AsSafe();
            }

            #endregion

            #region Find ScrollViewer

            var sv = this.FindFirstParent<ScrollViewer>();

            if (sv == null)
            {
                throw new InvalidOperationException("No scroll viewer");
            }

            ScrollOwner = sv;

            #endregion

            #region Find ScrollContentPresenter

            var presenter = this.FindFirstParent<ScrollContentPresenter>();

            if (presenter == null)
            {
                throw new InvalidOperationException("No scroll presenter");
            }

            _scrollContentPresenter = presenter;

            #endregion

            #region Find ItemsPresenter

            var itemsPresenter = this.FindFirstParent<ItemsPresenter>();

            if (itemsPresenter == null)
            {
                throw new InvalidOperationException("No items presenter");
            }

            _itemsPresenter = itemsPresenter;

            #endregion

            #region Find ItemsControl

            // GetItemsOwner returns the ItemsControl that hosts this panel as its items panel.
            var ic = ItemsControl.GetItemsOwner(this);

            if (ic == null)
            {
                throw new InvalidOperationException("No items control");
            }

            _itemsControl = ic;

            #endregion

            Virtualizer = Virtualizer.FindOrCreate(ic);

            var strategy = Strategy;

            if (strategy == null)
            {
                throw new InvalidOperationException("You must define a strategy");
            }

            // The strategy receives the panel and the virtualizer's source item list; the
            // disposable it returns ends its work on UnInit or on the next strategy change.
            _strategySubscription.Disposable = strategy.Init(this, Virtualizer.SourceItems.Items);

            _subscriptions.Disposable = new CompositeDisposable(
                HookScrollViewer(),
                HookItemsChanged(),
                HookItemsPresenter()
            );

            _isInitialized = true;
        }

        /// <summary>
        /// Disposes the strategy and every hook, drops the cached layout and the ancestor
        /// references, and clears the flag so a later measure runs Init again.
        /// </summary>
        private void UnInit()
        {
            _strategySubscription.Disposable = null;
            _subscriptions.Disposable = null;

            _topLeftItem = null;

            InvalidateRenderingOperation();

            ScrollOwner = null;
            _scrollContentPresenter = null;
            _itemsPresenter = null;
            _itemsControl = null;
            Virtualizer = null;
            _isInitialized = false;
        }

        private void OnUnloaded(object snd, RoutedEventArgs e)
        {
            UnInit();
        }

        private IDisposable HookScrollViewer()
        {
            var disposables = new CompositeDisposable(4);
            var sv = ScrollOwner;

            // DoOnSubscribe copies the viewer's current offset when the hook starts; each later
            // change then goes through SetHorizontalOffset and queues a re-arrange.
            DependencyPropertyObserver<ScrollViewer, double>.Observe(sv, "HorizontalOffset")
                .DoOnSubscribe(() => HorizontalOffset = sv.HorizontalOffset)
                .Do(args => SetHorizontalOffset(args.NewValue))
                .Subscribe(_ => { }, e => this.Log().Error("HorizontalOffset subscription failed", e))
                .DisposeWith(disposables);

            DependencyPropertyObserver<ScrollViewer, double>.Observe(sv, "VerticalOffset")
                .DoOnSubscribe(() => VerticalOffset = sv.VerticalOffset)
                .Do(args => SetVerticalOffset(args.NewValue))
                .Subscribe(_ => { }, e => this.Log().Error("VerticalOffset subscription failed", e))
                .DisposeWith(disposables);

            // ScrollingRenderMinDelay is read here, when the hook is built, so changing it later
            // has no effect until the next Init. Sampling runs on the default scheduler, and only
            // the resulting InvalidateArrange runs on the dispatcher.
            _scrollingRenderRequestSubject
                .Do(_ => { }) // for some reason, the redraw chain does not work in Setter events sequence :S workaround
                .MinDelaySample(ScrollingRenderMinDelay, Schedulers.Default)
                .ObserveOn(_dispatcher)    // switch to Dispatcher for setting size
                .Do(_ => InvalidateArrange())
                .Subscribe(_ => { }, e => this.Log().Error("Scrolling rendering subject subscriptions failed", e))
                .DisposeWith(disposables);

            // A resized ScrollViewer changes the viewport, so a new measure lets UpdateExtentSize
            // see the new size.
            sv.ObserveSizeChanged()
                .Do(_ => { })
                .Do(_ => InvalidateMeasure())
                .Subscribe(_ => { }, e => this.Log().Error("Scrolling size changed subscriptions failed", e))
                .DisposeWith(disposables);

            return disposables;
        }

        /// <summary>
        /// Changes to items outside the view can still change the extent, so they trigger a measure
        /// rather than an arrange.
        /// </summary>
        private IDisposable HookItemsChanged()
        {
            return Virtualizer.SourceItems
                .ObserveNonVisibleItemsChanged
                .Subscribe(_ => InvalidateMeasure(), e => this.Log().Error("Virtualizer collection changed subscription failed", e));
        }

        private IDisposable HookItemsPresenter()
        {
            var disposables = new CompositeDisposable(2);

            // The children list is read once, when the hook is built. Each child's size stream
            // starts with its current ActualWidth/ActualHeight so CombineLatest emits at once, and
            // the widths and heights are summed separately: a 40-high header and a 20-high footer
            // give 60 in height.
            _itemsPresenter.GetChildren()
                .OfType<FrameworkElement>()
                .Where(e => e != this)
                .Select(e => e
                    .ObserveSizeChanged()
                    .Select(args => args.EventArgs.NewSize)
                    .StartWith(Scheduler.Immediate, new Size(e.ActualWidth, e.ActualHeight))
                )
                .CombineLatest()
                .Do(sizes => _itemsPresenterOtherItemsSize = new Size(sizes.Sum(s => s.Width), sizes.Sum(s => s.Height)))
                .Subscribe(_ => { }, e => this.Log().Error("ItemsPresenter other items subscription failed", e))
                .DisposeWith(disposables);

            // StartWith seeds the current padding so the viewport and zone math has a value before
            // the first change.
            DependencyPropertyObserver<ItemsPresenter, Thickness>.Observe(_itemsPresenter, "Padding")
                .NewValuesForObject(_itemsPresenter)
                .StartWith(Scheduler.Immediate, _itemsPresenter.Padding)
                .Do(padding => _itemsPresenterPadding = padding)
                .Subscribe(_ => { }, e => this.Log().Error("ItemsPresenter padding subscription failed", e))
                .DisposeWith(disposables);

            return disposables;
        }
        #endregion
        #region Panel overrides

        /// <summary>
        /// The order matters: containers for items added to the view are resolved first, the extent
        /// is updated second, and the measure step reads whether the extent changed. An inactive
        /// virtualizer keeps the last extent. An empty item list or any exception yields a zero
        /// size, and exceptions are logged.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            try
            {
                using (Performance.Measure("VirtualizingStrategyPanel.MeasureOverride"))
                {
                    #region Init

                    Init();

                    if (!Virtualizer.IsActive)
                    {
                        return _extentSize;
                    }

                    if (Virtualizer.SourceItems.Items.None())
                    {
                        //Not ready yet
                        return new Size(0, 0);
                    }

                    #endregion

                    ResolveContainers();

                    var isExtentSizeUpdated = UpdateExtentSize(availableSize);

                    ExecuteMeasureOperation(isExtentSizeUpdated);

                    return _extentSize;
                }
            }
            catch (Exception ex)
            {
                this.Log().Error("Measure", ex);
                return new Size(0, 0);
            }
        }

        /// <summary>
        /// While a strategy change is in progress (state other than Initialized) items are not
        /// arranged, so they keep their old layout until the scroll position is restored.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            try
            {
                using (Performance.Measure("VirtualizingStrategyPanel.ArrangeOverride"))
                {
                    if (!Virtualizer.IsActive || _strategyChangementState != StrategyChangmentStep.Initialized)
                    {
                        return finalSize;
                    }

                    if (Virtualizer.SourceItems.Items.None())
                    {
                        //Not ready yet
                        return new Size(0, 0);
                    }

                    Render(RenderOperation.Arrange);

                    return finalSize;
                }
            }
            catch (Exception ex)
            {
                this.Log().Error("Arrange", ex);
                return new Size(0, 0);
            }
        }
        #endregion
        #region Sub methods

        /// <summary>
        /// Only sets the flag that the next UpdateExtentSize reads; isImperative also schedules
        /// that measure immediately.
        /// </summary>
        public void InvalidateTotalSize(bool isImperative = false, [CallerMemberName]string caller = null)
        {
            _shouldReCalculateTotalSize = true;

            if (isImperative)
            {
                InvalidateMeasure();
            }
        }

        private void MeasureItem(KeyValuePair<VirtualizedItem, Rect> item)
        {
            item.Key.Measure(item.Value.ToSize());
        }

        private void ArrangeItem(KeyValuePair<VirtualizedItem, Rect> item)
        {
            item.Key.Arrange(item.Value);
        }

        private enum RenderOperation
        {
            Measure,
            Arrange
        }

        /// <summary>
        /// On the first use of a rendering operation the view is synchronized: items the layout no
        /// longer shows are removed from the view, and missing ones are added and given containers.
        /// Later calls with the same operation only measure or arrange the items that already have
        /// a container.
        /// </summary>
        private void Render(RenderOperation renderOperation, [CallerMemberName] string caller = null)
        {
            var rop = GetRenderingOperation();

            var visibleItems = rop.GetVisibleItems();

            var doThat = renderOperation == RenderOperation.Measure
                ? new Action<KeyValuePair<VirtualizedItem, Rect>>(MeasureItem)
                : new Action<KeyValuePair<VirtualizedItem, Rect>>(ArrangeItem);

            using (Performance.Measure("VirtualizingStrategyPanel.Render - " + caller))
            {
                if (rop.IsApplied)
                {
                    // directly do things (measure or arrange the items)
                    visibleItems.Where(i => i.Key.Container != null).ForEach(doThat);
                }
                else
                {
                    // first time that we apply the rendering operation => reset + doThat
                    rop.IsApplied = true;

                    var srcItems = Virtualizer.SourceItems;

                    // Unload invisible items
                    srcItems
                        .ItemsInView
                        .ToArray()
                        .Where(i => !visibleItems.ContainsKey(i))
                        .ForEach(i => srcItems.RemoveFromView(i));

                    // Load needed items
                    foreach (var vi in visibleItems)
                    {
                        var ui = vi.Key.Container;

                        if (ui == null)
                        {
                            srcItems.AddToView(vi.Key);
                            // The generator may return no container, and such an item is then
                            // neither measured nor arranged.
                            ui = vi.Key.Container = (UIElement)_itemsControl.ItemContainerGenerator.ContainerFromItem(vi.Key.Value);

                            // A container created during an arrange pass has never been measured,
                            // so it is measured before it is arranged.
                            if (ui != null && renderOperation == RenderOperation.Arrange)
                            {
                                /* When loading a new container, measure it */
                                MeasureItem(vi);
                            }
                        }

                        if (ui != null)
                        {
                            doThat(vi);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gives a container to every item the source collection added to the view since the last
        /// call.
        /// </summary>
        private void ResolveContainers()
        {
            var srcItems = Virtualizer.SourceItems;
            var gen = _itemsControl.ItemContainerGenerator;

            foreach (var item in srcItems.RetreiveItemsRecentlyAddedInView())
            {
                item.Container = (UIElement)gen.ContainerFromItem(item.Value);
            }
        }

        /// <summary>
        /// An infinite available size, as a scroll presenter gives, is replaced by the viewport.
        /// For example, (400, ∞) with a 600 viewport height and 10 bottom padding gives (400, 590).
        /// The result is true only if the new estimate differs from the previous extent, not merely
        /// because it was recomputed.
        /// </summary>
        private bool UpdateExtentSize(Size availableSize)
        {
            var isUpdated = false;
            var count = Virtualizer.SourceItems.Items.Count;
            var pvSize = new Size(
                double.IsPositiveInfinity(availableSize.Width) ? ViewportWidth : availableSize.Width,
                double.IsPositiveInfinity(availableSize.Height) ? ViewportHeight : availableSize.Height
            );

            if (_lastMeasureItemsCount != count || !_viewPortSize.IsSimilarTo(pvSize) || _shouldReCalculateTotalSize)
            {
                var prevSize = _extentSize;
                var newSize = Strategy.EstimateTotalSize(pvSize);

                isUpdated = !newSize.IsSimilarTo(prevSize);

                _extentSize = newSize;
                // Each axis can scroll only when the extent exceeds the viewport on it, and
                // GetRenderingZone expands only those axes.
                CanHorizontallyScroll = _extentSize.Width > pvSize.Width;
                CanVerticallyScroll = _extentSize.Height > pvSize.Height;
                
                // Any re-estimate drops the cached layout, because positions from the old estimate
                // may no longer hold.
                InvalidateRenderingOperation();

                _lastMeasureItemsCount = count;
                _viewPortSize = pvSize;
                _shouldReCalculateTotalSize = false;
            }

            return isUpdated;
        }

        private void InvalidateRenderingOperation()
        {
            _renderingOperation = null;
        }

        /// <summary>
        /// The strategy is asked to render again only when the zone moved or resized beyond what
        /// IsSimilarTo tolerates, so small scrolls reuse the cached layout.
        /// </summary>
        private RenderingOperation GetRenderingOperation()
        {
            var zone = GetRenderingZone();

            if (_renderingOperation == null || !_renderingOperation.SimulatedZone.IsSimilarTo(zone))
            {
                _renderingOperation = new RenderingOperation(zone);

                using (Performance.Measure("VirtualizingStrategyPanel.Render"))
                {
                    Strategy.Render(_renderingOperation);
                }
            }

            return _renderingOperation;
        }

        private Rect GetRenderingZone()
        {
            // Get the offset
            var x = Math.Max(0d, HorizontalOffset - _itemsPresenterPadding.Left - _itemsPresenterOtherItemsSize.Width);
            // Example for vertical scrolling: offset 1000, no padding or other children, viewport
            // height 500, both preloads 2. Then y = 1000 - 1000 = 0 and h = 500 × 5 = 2500. With
            // offset 600, y = -400, so h becomes 2100 and y becomes 0.
            var y = Math.Max(0d, VerticalOffset - _itemsPresenterPadding.Top - _itemsPresenterOtherItemsSize.Height);

            // get the initial area surface
            var w = _viewPortSize.Width;
            // An axis that cannot scroll keeps the plain viewport size and offset.
            var h = _viewPortSize.Height;

            // Expand it: Preload stuff
            var prev = PreviousPagePreload;
            var next = AfterPagePreload;

            if (CanHorizontallyScroll)
            {
                x -= w * prev;
                w = w * (prev + 1.0 + next);

                if (x < 0)
                {
                    // if x < 0, we must compensate it inr the witdh, becauyse we canoot set x to negative values
                    w += x;
                    x = 0.0;
                }
            }

            if (CanVerticallyScroll)
            {
                y -= h * prev;
                h = h * (prev + 1.0 + next);

                if (y < 0)
                {
                    // if y < 0, we must compensate it inr the height, becauyse we canoot set y to negative values
                    h += y;
                    y = 0.0;
                }
            }

            // from the stretched area surface, build a reactangle
            return new Rect(x, y, w, h);
        }

        /// <summary>
        /// Calls to this method are removed at compile time unless DEBUG_VIRTUALIZING_PANEL is
        /// defined.
        /// </summary>
        [Conditional("DEBUG_VIRTUALIZING_PANEL")]
        void Debug(string pattern, params object[] parameters)
        {
            Logging.LogExtensions.DebugFormat(this.Log(), pattern, parameters);
        }

        /// <summary>
        /// The top-left item is taken from the old strategy's cached layout before the forced
        /// measure replaces it. Setting the state to UpdateExtentSize makes the next measure
        /// restore the scroll instead of rendering straight away.
        /// </summary>
        private void OnStrategyChanged(IVirtualizingPanelStrategy strategy)
        {
            if (_isInitialized)
            {
                if (strategy == null)
                {
                    throw new InvalidOperationException("You must define a strategy");
                }

                _strategySubscription.Disposable = strategy.Init(this, Virtualizer.SourceItems.Items);
                _topLeftItem = FindTopLeftItem(new Point(HorizontalOffset, VerticalOffset));
                _strategyChangementState = StrategyChangmentStep.UpdateExtentSize;

                InvalidateTotalSize(true);
            }
        }

        /// <summary>
        /// Initialized is normal rendering. UpdateExtentSize waits for the new strategy's extent.
        /// UpdateScrolling waits until the ScrollViewer reports that extent.
        /// </summary>
        private enum StrategyChangmentStep
        {
            Initialized,
            UpdateExtentSize,
            UpdateScrolling
        }

        /// <summary>
        /// After scrolling, measuring is skipped, because the new offset comes back through the
        /// offset observers and causes a fresh render.
        /// </summary>
        private void ExecuteMeasureOperation(bool isExtentSizeUpdated)
        {
            switch (_strategyChangementState)
            {
                case StrategyChangmentStep.UpdateExtentSize:

                    // A changed extent has not reached the ScrollViewer yet, so the scroll restore
                    // waits for a later measure pass.
                    if (isExtentSizeUpdated)
                    {
                        _strategyChangementState = StrategyChangmentStep.UpdateScrolling;
                    }
                    else
                    {
                        _strategyChangementState = StrategyChangmentStep.Initialized;

                        if (!UpdateScrolling())
                        {
                            Render(RenderOperation.Measure);
                        }
                    }

                    break;

                case StrategyChangmentStep.UpdateScrolling:
                    // The state is left only when the extent changes again or the ScrollViewer's
                    // extent is within ScrollingUpdateMinValue of ours; until then this pass
                    // renders nothing.
                    var actualExtentSize = new Size(ScrollOwner.ExtentWidth, ScrollOwner.ExtentHeight);

                    if (isExtentSizeUpdated || actualExtentSize.IsSimilarTo(_extentSize, ScrollingUpdateMinValue))
                    {
                        _strategyChangementState = StrategyChangmentStep.Initialized;

                        if (!UpdateScrolling())
                        {
                            Render(RenderOperation.Measure);
                        }
                    }
                    break;

                case StrategyChangmentStep.Initialized:
                default:
                    Render(RenderOperation.Measure);
                    break;
            }
        }

        /// <summary>
        /// Items are ranked by their distance past the origin along the scrollable axes, and items
        /// before the origin (negative rank) are skipped. For example, with vertical scrolling only
        /// and origin y 300, tops 250, 310 and 400 rank -50, 10 and 100, so the item at 310 wins.
        /// Without any scrollable axis, or without a cached layout, the result is null.
        /// </summary>
        private VirtualizedItem FindTopLeftItem(Point origin)
        {
            if (_renderingOperation == null)
            {
                return null;
            }

            VirtualizedItem relevantItem;
            var visibleItems = _renderingOperation.GetVisibleItems();
            Func<KeyValuePair<VirtualizedItem, Rect>, Point, double> ranker;

            if (CanHorizontallyScroll && CanVerticallyScroll)
            {
                ranker = RankDistanceTo;
            }
            else if (CanHorizontallyScroll)
            {
                ranker = RankHorizontalDistanceTo;
            }
            else if (CanVerticallyScroll)
            {
                ranker = RankVerticalDistanceTo;
            }
            else
            {
                return null;
            }

            relevantItem = visibleItems
                .Select(kvp => new { rank = ranker(kvp, origin), item = kvp })
                .Where(x => x.rank >= 0)
                .OrderBy(x => x.rank)
                .Select(x => x.item.Key)
                .FirstOrDefault();

            if (relevantItem == null)
            {
                // If nothing in view, take the last item (bottom right one)
                relevantItem = visibleItems.OrderByDescending(kvp => kvp.Value.Right + kvp.Value.Bottom).Select(kvp => kvp.Key).FirstOrDefault();
            }

            return relevantItem;
        }

        private double RankHorizontalDistanceTo(KeyValuePair<VirtualizedItem, Rect> kvp, Point target)
        {
            return kvp.Value.Left - target.X;
        }

        private double RankVerticalDistanceTo(KeyValuePair<VirtualizedItem, Rect> kvp, Point target)
        {
            return kvp.Value.Top - target.Y;
        }

        /// <summary>
        /// An item to the left of or above the origin gets -1 and is excluded; otherwise the rank
        /// is the sum of the two axis distances.
        /// </summary>
        private double RankDistanceTo(KeyValuePair<VirtualizedItem, Rect> kvp, Point target)
        {
            var r = kvp.Value;

            var xDiff = r.Left - target.X;

            if (xDiff < 0)
                return -1;

            var yDiff = r.Top - target.Y;

            if (yDiff < 0)
                return -1;

            return xDiff + yDiff;
        }

        /// <summary>
        /// The captured item's index in the current list is used to ask the new strategy where it
        /// now lies. Each axis is scrolled only when it is off by more than
        /// ScrollingUpdateMinValue. The item is cleared whatever happens, so the restore is tried
        /// once, and an item that is no longer in the list scrolls nothing.
        /// </summary>
        private bool UpdateScrolling()
        {
            var itemKey = _topLeftItem;

            if (itemKey == null)
            {
                return false;
            }

            var updated = false;
            var itemIndex = Virtualizer.SourceItems.Items.IndexOf(itemKey);

            if (itemIndex >= 0)
            {
                var position = Strategy.GetItemPosition(itemIndex, itemKey);

                if (Math.Abs(ScrollOwner.HorizontalOffset - position.Left) > ScrollingUpdateMinValue)
                {
                    updated = true;
                    ScrollOwner.ScrollToHorizontalOffset(position.Left);
                }

                if (Math.Abs(ScrollOwner.VerticalOffset - position.Top) > ScrollingUpdateMinValue)
                {
                    updated = true;
                    ScrollOwner.ScrollToVerticalOffset(position.Top);
                }
            }

            _topLeftItem = null;

            return updated;
        }
        #endregion
    }
}
