/*
 * Scrolls a reference element into view, with configurable offsets, a short delay after the
 * associated element gains focus. Attach subscribes to GotFocus on the dispatcher scheduler and
 * returns that subscription inside a CompositeDisposable. Each focus event calls
 * ScrollReferenceVisualInView, which schedules work after ReferenceVisualFocusDelay. That work
 * picks the element to show from ReferenceVisual, then an element named ReferenceVisualName, then
 * the associated element itself. It passes that element and both offset properties to
 * ScrollIntoView on a ScrollViewer found from the window content.
 */
using velneNex.Umbrella.Views.Extensions;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using velneNex.Umbrella.Views.Behaviors;
using velneNex.Umbrella.Extensions;

namespace ApplicationFramework.Views.Behaviors
{
    /// <summary>
    /// A behavior that updates the vertical offset of a <see cref="ScrollViewer"/> to the current <see cref="FrameworkElement"/>'s position
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", Justification = "Dispose handled by BehaviorBase<>")]
    public class ScrollIntoViewOnFocusBehavior : BehaviorBase<FrameworkElement>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScrollIntoViewOnFocusBehavior" /> class.
        /// </summary>
        public ScrollIntoViewOnFocusBehavior()
        {
            // The 100 ms default is set here because ReferenceVisualFocusDelay is a plain
            // auto-property, so it has no metadata default and cannot be bound.
            ReferenceVisualFocusDelay = TimeSpan.FromMilliseconds(100);
        }

        #region Dependency properties

        /// <summary>
        /// Reference visual
        /// </summary>
        public static readonly DependencyProperty ReferenceVisualProperty = DependencyProperty.Register(
            "ReferenceVisual",
            typeof(FrameworkElement),
            typeof(ScrollIntoViewOnFocusBehavior),
            new PropertyMetadata(null)
            );

        /// <summary>
        /// Reference visual
        /// </summary>
        public FrameworkElement ReferenceVisual
        {
            // When set, this takes precedence over ReferenceVisualName when the scroll target is
            // chosen.
            get { return (FrameworkElement)GetValue(ReferenceVisualProperty); }
            set { SetValue(ReferenceVisualProperty, value); }
        }

        /// <summary>
        /// ScrollViewer vertical offset
        /// </summary>
        public static readonly DependencyProperty ReferenceVisualVerticalOffsetProperty = DependencyProperty.Register(
            "ReferenceVisualVerticalOffset",
            typeof(double),
            typeof(ScrollIntoViewOnFocusBehavior),
            new PropertyMetadata(0.0)
            );

        /// <summary>
        /// ScrollViewer vertical offset
        /// </summary>
        public double ReferenceVisualVerticalOffset
        {
            // Passed as the vertical offset argument to ScrollIntoView, defaulting to 0.0.
            get { return (double)GetValue(ReferenceVisualVerticalOffsetProperty); }
            set { SetValue(ReferenceVisualVerticalOffsetProperty, value); }
        }

        /// <summary>
        /// ScrollViewer horizontal offset
        /// </summary>
        public static readonly DependencyProperty ReferenceVisualHorizontalOffsetProperty = DependencyProperty.Register(
            "ReferenceVisualHorizontalOffset",
            typeof(double),
            typeof(ScrollIntoViewOnFocusBehavior),
            new PropertyMetadata(0.0)
            );

        /// <summary>
        /// ScrollViewer horizontal offset
        /// </summary>
        public double ReferenceVisualHorizontalOffset
        {
            // Passed as the horizontal offset argument to ScrollIntoView, defaulting to 0.0.
            get { return (double)GetValue(ReferenceVisualHorizontalOffsetProperty); }
            set { SetValue(ReferenceVisualHorizontalOffsetProperty, value); }
        }

        /// <summary>
        /// The reference visual name property
        /// </summary>
        public static readonly DependencyProperty ReferenceVisualNameProperty = DependencyProperty.Register(
            "ReferenceVisualName",
            typeof (string),
            typeof (ScrollIntoViewOnFocusBehavior),
            new PropertyMetadata("")
            );

        /// <summary>
        /// Reference visual name
        /// </summary>
        public string ReferenceVisualName
        {
            get
            {
                // Used with FindName on the associated element only when ReferenceVisual is null.
                return (string)GetValue(ReferenceVisualNameProperty);
            }
            set
            {
                SetValue(ReferenceVisualNameProperty, value);
            }
        }

        /// <summary>
        /// The focus delay
        /// </summary>
        public TimeSpan ReferenceVisualFocusDelay
        {
            // Read each time a scroll is scheduled, so a change applies from the next focus event
            // onward.
            get;
            set;
        }

        #endregion

        protected override IDisposable Attach()
        {
            // Subscriptions added with DisposeWith are all torn down when the returned object is
            // disposed.
            var disposable = new CompositeDisposable();

            // Every GotFocus raised on the associated element schedules one scroll, so rapid
            // refocusing schedules several.
            Observable.FromEventPattern<RoutedEventHandler, RoutedEventArgs>(h => AssociatedObject.GotFocus += h,
                h => AssociatedObject.GotFocus -= h, DispatcherScheduler)
                .Subscribe(eventArgs =>
                {
                    ScrollReferenceVisualInView();
                },
                e => this.Log().Error("An error occurred in ScrollIntoViewOnFocusBehavior GotFocus subscription.", null))
                .DisposeWith(disposable);

            return disposable;
        }

        /// <summary>
        /// Scrolls the reference visual in view with the specified offset
        /// </summary>
        private void ScrollReferenceVisualInView()
        {
            // The callback runs later on the dispatcher scheduler, so the target and offsets are
            // read when the delay elapses, not when focus arrived.
            DispatcherScheduler.Schedule(ReferenceVisualFocusDelay,
                () =>
                    {
                        // For example, with ReferenceVisual unset and no element matching the
                        // name, FindName yields null and the focused element itself becomes the
                        // target.
                        var refVisual = ReferenceVisual ?? (FrameworkElement)AssociatedObject.FindName(ReferenceVisualName) ?? AssociatedObject;

                        if (refVisual == null)
                        {
                            return;
                        }

                        // The ScrollViewer is looked up from Window.Current.Content, not from the
                        // associated element. If none is found, nothing scrolls.
                        var scrollViewer = Window.Current.Content.FindFirstParent<ScrollViewer>();
                        if (scrollViewer != null)
                        {
                            // Exceptions from ScrollIntoView are logged and swallowed so they do
                            // not escape the scheduled callback.
                            try
                            {
                                scrollViewer.ScrollIntoView(refVisual, ReferenceVisualHorizontalOffset, ReferenceVisualVerticalOffset);
                            }
                            catch (Exception e)
                            {
                                this.Log().Error("Error in ScrollIntoView:", e);
                            }
                        }
                    }
                );
        }
    }
}
