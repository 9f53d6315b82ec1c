/*
 * Builds WinRT Popup overlays around a view. CreatePopup covers the host frame with a grid,
 * optionally dimmed, that holds the view. It attaches the popup to the nearest parent Grid and
 * closes it on taps outside the view. CreatePopupClosestToPointer instead places the view next to
 * the last known pointer position, and its FlyoutPositionner turns that point into margins that
 * keep the view inside the grid. Each method collects its Rx event subscriptions in a
 * CompositeDisposable that is disposed when the popup closes or is tapped away. Neither method
 * sets IsOpen to true: callers get the popup through IAsyncValue and open it themselves.
 */
using System;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Input;
using Windows.Foundation;
using Windows.UI;
using Windows.UI.Xaml.Media;
using velneNex.Umbrella.Views.Extensions;
using velneNex.Umbrella.Logging;
using System.Reactive.Concurrency;
using velneNex.Umbrella.WinRT.Utilities.Core.Services.Input;
using Windows.UI.ViewManagement;
using velneNex.Umbrella.Extensions;
using System.Diagnostics.CodeAnalysis;

namespace velneNex.Umbrella.Views.WinRT.Extensions
{
    public static class MetroPopup
    {
        /// <summary>
        /// Used only by the error callbacks in CreatePopup; the pointer variant swallows its
        /// subscription errors.
        /// </summary>
        static readonly ILog _log = LogManager.GetLogger("MetroPopup");

        /// <summary>
        /// The popup is built inside the lambda passed to AsyncValue.DeferredStart along with the
        /// dispatcher scheduler, so all UI objects are created there rather than at call time.
        /// dimBackground adds a non-hit-testable tinted layer under the view, and isLightDismiss is
        /// passed straight to the popup.
        /// </summary>
        public static IAsyncValue<Popup> CreatePopup(this FrameworkElement frame, FrameworkElement view, IScheduler dispatcher, Color? dimBackground = default(Color?), bool isLightDismiss = true)
        {
            return AsyncValue.DeferredStart(() =>
            {
                var screenGrid = new Grid()
                {
                    Width = frame.ActualWidth,
                    Height = frame.ActualHeight
                };
                // The dim Border goes in before the view, so it is drawn beneath it, and it
                // ignores hit testing, so taps pass through it.
                if (dimBackground.HasValue)
                {
                    screenGrid.Children.Add(new Border()
                    {
                        Background = new SolidColorBrush(dimBackground.Value),
                        IsHitTestVisible = false
                    });
                }
                screenGrid.Children.Add(view);
                UpdateGridSize(screenGrid, new Size(frame.ActualWidth, frame.ActualHeight));
                var popup = new Popup() { Child = screenGrid, IsLightDismissEnabled = isLightDismiss };
                // The popup must be in the visual tree to show. Hosting it in the nearest Grid
                // ancestor is also what lets rootGrid's Tapped handlers below see taps.
                var rootGrid = frame.FindFirstParent<Grid>();
                rootGrid.Children.Add(popup);

                var disposables = new CompositeDisposable(10);
                // Publish makes one shared subscription to Closed that feeds every handler below.
                // Connect starts it, and its handle goes into disposables so closing also detaches
                // from the event.
                var popupClosedEvent = popup.ObserveClosed(FrameworkElementExtensions.UiEventSubscriptionsOptions.DispatcherOnly).Publish();
                popupClosedEvent.Connect().DisposeWith(disposables);
                // On close every subscription in the bag is disposed, including the connection
                // itself and the tap and size handlers.
                popupClosedEvent.Subscribe(_ => disposables.Dispose(), _ => { }).DisposeWith(disposables);
                popupClosedEvent.Do(_ => rootGrid.Children.Remove(popup)).Subscribe(_ => { }, _ => _log.Log().Error("Remove popup on close subscription failed")).DisposeWith(disposables);

                // Keeps the screen grid matching the frame while the popup is open; TakeUntil ends
                // the resize tracking once Closed fires.
                frame.ObserveSizeChanged()
                    .Select(args => args.EventArgs.NewSize)
                    .TakeUntil(popupClosedEvent)
                    .SubscribeToElement(screenGrid, size => UpdateGridSize(screenGrid, new Size(size.Width, size.Height)), _ => { }, Actions.Null, SubscribeToElementOptions.Dispatcher)
                    .DisposeWith(disposables);

                // Any tap that reaches rootGrid closes the popup. Taps inside the view are marked
                // handled below, so only taps outside it get this far.
                Observable.FromEventPattern<TappedEventHandler, object>(
                        h => rootGrid.Tapped += h,
                        h => rootGrid.Tapped -= h,
                        Scheduler.Immediate)
                    .Do(_ =>
                    {
                        popup.IsOpen = false;
                    })
                    .TakeUntil(popupClosedEvent)
                    .Subscribe(_ => { }, _ => _log.Log().Error("Close popup on tap subscription failed"))
                    .DisposeWith(disposables);

                Observable.FromEventPattern<RightTappedEventHandler, object>(
                        h => rootGrid.RightTapped += h,
                        h => rootGrid.RightTapped -= h,
                        Scheduler.Immediate)
                    .Do(_ =>
                    {
                        popup.IsOpen = false;
                    })
                    .TakeUntil(popupClosedEvent)
                    .Subscribe(_ => { }, _ => _log.Log().Error("Close popup on right tap subscription failed"))
                    .DisposeWith(disposables);

                // Marking the routed event handled keeps handlers attached with += on ancestors
                // such as rootGrid from receiving it, so tapping the view itself does not close
                // the popup.
                Observable.FromEventPattern<TappedEventHandler, TappedRoutedEventArgs>(
                        h => view.Tapped += h,
                        h => view.Tapped -= h,
                        Scheduler.Immediate)
                    .Do(a => a.EventArgs.Handled = true)
                    .TakeUntil(popupClosedEvent)
                    .Subscribe(_ => { }, _ => _log.Log().Error("Handle tap on view subscription failed"))
                    .DisposeWith(disposables);
                Observable.FromEventPattern<RightTappedEventHandler, RightTappedRoutedEventArgs>(
                        h => view.RightTapped += h,
                        h => view.RightTapped -= h,
                        Scheduler.Immediate)
                    .Do(a => a.EventArgs.Handled = true)
                    .TakeUntil(popupClosedEvent)
                    .Subscribe(_ => { }, _ => _log.Log().Error("Handle right tap on view subscription failed"))
                    .DisposeWith(disposables);

                (view as Control).Maybe<Control>(control =>
                {
                    // FromEvent hands over an Action, but Opened needs an EventHandler<object>.
                    // The wrapper is kept in handler so the removal lambda detaches the same
                    // delegate instance it attached.
                    EventHandler<object> handler = null;
                    // Take(1) means the control enters its OpenedState visual state only on the
                    // first Opened event. Views that are not a Control are skipped by Maybe.
                    Observable.FromEvent(
                        h => popup.Opened += handler = (s, e) => h(),
                        h => popup.Opened -= handler,
                        Scheduler.Immediate)
                        .Take(1)
                        .Subscribe(_ => VisualStateManager.GoToState(control, "OpenedState", true), error => { })
                        .DisposeWith(disposables);
                });

                return popup;
            }, dispatcher);
        }

        /// <summary>
        /// Shared by both popup builders and RefreshNewLayout; it sets an explicit size because the
        /// grid lives in a Popup, where it is not stretched to the frame.
        /// </summary>
        static void UpdateGridSize(Grid grid, Size size)
        {
            grid.Width = size.Width;
            grid.Height = size.Height;
        }

        /// <summary>
        /// Waits for LaskKnownPointerPosition to produce a point, then builds the popup on the
        /// dispatcher. Every pointer position the source yields builds a separate popup from the
        /// same view. The transparent background gives the full-screen grid a hit-test surface, so
        /// taps on empty space reach its Tapped handler.
        /// </summary>
        public static IAsyncValue<Popup> CreatePopupClosestToPointer(this FrameworkElement frame, IInputService inputService, FrameworkElement view, IScheduler dispatcher)
        {
            return inputService.LaskKnownPointerPosition()
                .ObserveOn(dispatcher)
                .Select(pointerPosition =>
                {
                    var screenGrid = new Grid()
                    {
                        Width = frame.ActualWidth,
                        Height = frame.ActualHeight,
                        Background = new SolidColorBrush(Colors.Transparent)
                    };
                    screenGrid.Children.Add(view);
                    UpdateGridSize(screenGrid, new Size(frame.ActualWidth, frame.ActualHeight));

                    // The positioner starts with the full frame size as bounds. RefreshNewLayout
                    // later swaps in a height reduced by the keyboard.
                    var flyoutPositionner = new FlyoutPositionner(screenGrid, view, new Size(frame.ActualWidth, frame.ActualHeight), pointerPosition);

                    var popup = new Popup() { Child = screenGrid, IsLightDismissEnabled = true };
                    // A zero-sized rect means nothing is occluded. The lambdas below capture this
                    // variable rather than a copy, so the keyboard handlers' updates are seen by
                    // later resize and layout refreshes.
                    var actualOccluded = new Rect(new Point(0, 0), new Point(0, 0));
                    frame.ObserveSizeChanged().Select(args => args.EventArgs.NewSize)
                        .SubscribeToElement(screenGrid, size =>
                        {
                            RefreshNewLayout(frame, screenGrid, flyoutPositionner, actualOccluded);
                        }, _ => { }, Actions.Null, SubscribeToElementOptions.Dispatcher);
                    // Repositions only once the view has a measured size; UpdateViewPosition
                    // resets to zero margins while either dimension is 0.
                    view.ObserveSizeChanged()
                        .SubscribeToElement(screenGrid, e => flyoutPositionner.UpdateViewPosition(), _ => { }, Actions.Null, SubscribeToElementOptions.Dispatcher);

                    var disposables = new CompositeDisposable(10);
                    // Tapping the grid outside the view closes the popup and then disposes every
                    // subscription in the bag, including this one.
                    Observable.FromEventPattern<TappedEventHandler, object>(
                            h => screenGrid.Tapped += h,
                            h => screenGrid.Tapped -= h,
                            Scheduler.Immediate)
                        .Do(_ =>
                        {
                            popup.IsOpen = false;
                        })
                        .Do(_ => disposables.Dispose())
                        .Subscribe(_ => { }, ex => { })
                        .DisposeWith(disposables);

                    Observable.FromEventPattern<RightTappedEventHandler, object>(
                            h => screenGrid.RightTapped += h,
                            h => screenGrid.RightTapped -= h,
                            Scheduler.Immediate)
                        .Do(_ =>
                        {
                            popup.IsOpen = false;
                        })
                        .Do(_ => disposables.Dispose())
                        .Subscribe(_ => { }, ex => { })
                        .DisposeWith(disposables);

                    Observable.FromEventPattern<TappedEventHandler, TappedRoutedEventArgs>(
                            h => view.Tapped += h,
                            h => view.Tapped -= h,
                            Scheduler.Immediate)
                        .Do(a => a.EventArgs.Handled = true)                        
                        .Subscribe(_ => { }, ex => { })
                        .DisposeWith(disposables);
                    Observable.FromEventPattern<RightTappedEventHandler, RightTappedRoutedEventArgs>(
                            h => view.RightTapped += h,
                            h => view.RightTapped -= h,
                            Scheduler.Immediate)
                        .Do(a => a.EventArgs.Handled = true)
                        .Subscribe(_ => { }, ex => { })
                        .DisposeWith(disposables);

                    // When the on-screen keyboard shows, its occluded rect shrinks the usable
                    // height. When it hides, the rect is reset to zero and the full frame height
                    // is restored.
                    var inputPane = InputPane.GetForCurrentView();
                    Observable.FromEventPattern<TypedEventHandler<InputPane, InputPaneVisibilityEventArgs>, InputPaneVisibilityEventArgs>(
                            h => inputPane.Showing += h,
                            h => inputPane.Showing -= h,
                            Scheduler.Immediate)
                        .Subscribe(args =>
                        {
                            actualOccluded = args.EventArgs.OccludedRect;
                            RefreshNewLayout(frame, screenGrid, flyoutPositionner, actualOccluded);
                        }, ex => { })
                        .DisposeWith(disposables);
                    Observable.FromEventPattern<TypedEventHandler<InputPane, InputPaneVisibilityEventArgs>, InputPaneVisibilityEventArgs>(
                            h => inputPane.Hiding += h,
                            h => inputPane.Hiding -= h,
                            Scheduler.Immediate)
                        .Subscribe(args =>
                        {
                            actualOccluded = new Rect(new Point(0, 0), new Point(0, 0));
                            RefreshNewLayout(frame, screenGrid, flyoutPositionner, actualOccluded);
                        }, ex => { })
                        .DisposeWith(disposables);

                    (view as Control).Maybe<Control>(control =>
                    {
                        // Unlike CreatePopup there is no Take(1), so the control re-enters
                        // OpenedState on every Opened event.
                        EventHandler<object> handler = null;
                        Observable.FromEvent(
                            h => popup.Opened += handler = (s, e) => h(),
                            h => popup.Opened -= handler,
                            Scheduler.Immediate)
                            .Subscribe(_ => VisualStateManager.GoToState(control, "OpenedState", true), error => { })
                            .DisposeWith(disposables);
                    });

                    // LayoutUpdated fires often. RefreshNewLayout stays cheap here because
                    // UpdateBounds does nothing unless the bounds actually changed.
                    Observable.FromEventPattern<EventHandler<object>, object>(
                            h => view.LayoutUpdated += h,
                            h => view.LayoutUpdated -= h,
                            Scheduler.Immediate)
                        .SubscribeToElement(view, e => RefreshNewLayout(frame, screenGrid, flyoutPositionner, actualOccluded), _ => { }, Actions.Null, SubscribeToElementOptions.Dispatcher)
                        .DisposeWith(disposables);
                    return popup;
                }).AsAsyncValue();
        }

        /// <summary>
        /// Usable bounds are the frame size minus the occluded height. For example, a 768-tall
        /// frame with a keyboard occluding 300 gives bounds 468 tall. The grid is resized to match
        /// and the positioner re-clamps against them.
        /// </summary>
        static void RefreshNewLayout(FrameworkElement frame, Grid screenGrid, FlyoutPositionner flyoutPositionner, Rect actualOccluded)
        {
            var newBounds = new Size(frame.ActualWidth, frame.ActualHeight - actualOccluded.Height);
            UpdateGridSize(screenGrid, newBounds);
            flyoutPositionner.UpdateBounds(newBounds);
        }

        /// <summary>
        /// Holds the pointer point and the usable area. It places the view by setting its Margin
        /// inside the parent grid: left/right margins pick the horizontal spot and top/bottom
        /// margins the vertical one.
        /// </summary>
        class FlyoutPositionner
        {
            FrameworkElement _view;
            Point _closestTo;
            Size _bounds;
            Grid _parent;

            public FlyoutPositionner(Grid parent, FrameworkElement view, Size bounds, Point closestTo)
            {
                _parent = parent;
                _view = view;
                // Rounds to whole pixels with midpoints away from zero, so 12.5 becomes 13 and
                // 12.4 becomes 12.
                _closestTo = new Point(Math.Round(closestTo.X, MidpointRounding.AwayFromZero),
                    Math.Round(closestTo.Y, MidpointRounding.AwayFromZero));
                _bounds = bounds;
            }

            /// <summary>
            /// Only a real change resets the margin to zero and runs a synchronous layout pass on
            /// the parent. Repeated calls with equal bounds, as from LayoutUpdated, do no work.
            /// </summary>
            public void UpdateBounds(Size bounds)
            {
                if (_bounds != bounds)
                {
                    _bounds = bounds;
                    _view.Margin = new Thickness(0, 0, 0, 0);
                    _parent.UpdateLayout();
                }
            }

            /// <summary>
            /// Vertical placement comes first, aiming the view's bottom at the pointer. For
            /// example, with height 600 and pointer y 450 the target bottom margin is 150.
            /// Horizontal placement aims the view's left edge at pointer x.
            /// </summary>
            public void UpdateViewPosition()
            {
                // Margins cannot be computed until the view has been measured, so it sits at zero
                // margins until both dimensions are nonzero.
                if (_view.ActualHeight == 0 || _view.ActualWidth == 0)
                {
                    _view.Margin = new Thickness(0, 0, 0, 0);
                    return;
                }
                var newMargin = MoveLeftTo(MoveBottomTo(_view.Margin, Math.Max(_bounds.Height - _closestTo.Y, 0)), _closestTo.X);
                // Assigning Margin invalidates layout, so it is set only when the computed value
                // differs, which avoids an extra layout pass when nothing moved.
                if (_view.Margin != newMargin)
                {
                    _view.Margin = newMargin;
                }
            }

            /// <summary>
            /// The position is clamped to 0..width. If the view would run past the right edge, the
            /// method retries with the position shifted left by the overflow. For example, with
            /// width 800, a view 200 wide and x 700, right is 900 and remaining space is -100. The
            /// retry uses 600, giving left 600 and right 0.
            /// </summary>
            private Thickness MoveLeftTo(Thickness thickness, double position)
            {
                position = Math.Min(Math.Max(position, 0), _bounds.Width);
                var viewWidth = _view.ActualWidth;
                var left = Math.Min(Math.Max(position, 0), _bounds.Width);
                var right = left + viewWidth;
                var remainingSpace = _bounds.Width - right;
                // The position > 0 check ends the recursion. A view wider than the bounds settles
                // at left 0 with its right margin clamped to 0.
                if (remainingSpace < 0 && position > 0)
                {
                    var overFlow = position + remainingSpace;
                    return MoveLeftTo(thickness, overFlow);
                }
                    
                return new Thickness(
                    Math.Max(left, 0),
                    thickness.Top,
                    Math.Max(remainingSpace, 0),
                    thickness.Bottom);
            }

            /// <summary>
            /// Mirrors MoveLeftTo on the vertical axis. Here position is the desired bottom margin,
            /// and the top margin is whatever height is left above the view.
            /// </summary>
            private Thickness MoveBottomTo(Thickness thickness, double position)
            {
                position = Math.Min(Math.Max(position, 0), _bounds.Height);
                var viewHieght = _view.ActualHeight;
                var bottom = Math.Min(Math.Max(position, 0), _bounds.Height);
                var remainingSpace = _bounds.Height - bottom - viewHieght;
                if (remainingSpace < 0 && position > 0)
                {
                    // Lowering the bottom margin by the shortfall moves the view downward; for
                    // example, with height 600, a view 200 tall and a pointer at y 500, bottom is
                    // 100 and remaining space is 300, so no retry is needed. With the pointer at y
                    // 50, bottom is 550 and remaining space is -150, so the retry uses 400, which
                    // gives a top margin of 0 and then stops.
                    var overFlow = position + remainingSpace;
                    return MoveBottomTo(thickness, overFlow);
                }                 
                // Both margins are clamped at zero. A view taller than the bounds ends with top 0
                // and bottom 0 after the retry reaches position 0.
                return new Thickness(
                    thickness.Left,
                    Math.Max(remainingSpace, 0),
                    thickness.Right,
                    Math.Max(bottom, 0));
            }
        }
    }
}
