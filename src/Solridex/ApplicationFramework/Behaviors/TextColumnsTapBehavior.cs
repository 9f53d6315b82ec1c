/*
 * Sorts taps on a RichTextColumns control by horizontal position. A tap in the left edge band
 * moves to the previous page, and a tap in the right edge band moves to the next page. Any other
 * tap on the text toggles IsReading. The edge bands only apply while the control has columns.
 */
namespace ApplicationFramework.Behaviors
{
    using System;
    using System.Reactive.Disposables;
    using System.Reactive.Linq;

    using velneNex.Umbrella.Extensions;
    using velneNex.Umbrella.Views.Behaviors;

    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Controls;
    using Windows.UI.Xaml.Input;

    using Solridex.Views.Controls;

    public class TextColumnsTapBehavior : BehaviorBase<RichTextColumns>
    {
        public static readonly DependencyProperty IsReadingProperty = DependencyProperty.Register(
            "IsReading",
            typeof(bool),
            typeof(TextColumnsTapBehavior),
            new PropertyMetadata(false));

        /// <summary>
        /// The fraction of ControlWidth that each edge band covers. With the default 0.15 and a
        /// width of 1000, the left band is X &lt; 150 and the right band is X &gt; 850.
        /// </summary>
        public static readonly DependencyProperty PageSwitchTapAreaRatioProperty = DependencyProperty.Register(
            "PageSwitchTapAreaRatio",
            typeof(double),
            typeof(TextColumnsTapBehavior),
            new PropertyMetadata(0.15D));

        public bool IsReading
        {
            get { return (bool)GetValue(IsReadingProperty); }
            set { SetValue(IsReadingProperty, value); }
        }

        public double PageSwitchTapAreaRatio
        {
            get { return (double)GetValue(PageSwitchTapAreaRatioProperty); }
            set { SetValue(PageSwitchTapAreaRatioProperty, value); }
        }

        protected override IDisposable Attach()
        {
            var compositeDisposable = new CompositeDisposable();

            // The scheduler passed here is used to add and remove the Tapped handler.
            Observable.FromEventPattern<TappedEventHandler, TappedRoutedEventArgs>(
                handler => this.AssociatedObject.Tapped += handler,
                handler => this.AssociatedObject.Tapped -= handler,
                this.DispatcherScheduler)
                .Subscribe(eventArgs =>
                {
                    var args = eventArgs.EventArgs;
                    // Taps whose original source is any other element are ignored, so they neither
                    // turn pages nor toggle reading.
                    if (!(args.OriginalSource is RichTextBlock || args.OriginalSource is RichTextBlockOverflow))
                    {
                        // Only taps on the text itself are handled.
                        return;
                    }

                    this.OnTapped(args);
                },
                error => this.Log().Error("An error occurred in TextColumnsTapBehavior Tapped subscription.", error))
                .DisposeWith(compositeDisposable);

            // Disposing this removes the Tapped handler.
            return compositeDisposable;
        }

        private void OnTapped(TappedRoutedEventArgs args)
        {
            // X is measured relative to the window root, because GetPosition is given null.
            var origin = args.GetPosition(null);
            var control = this.AssociatedObject;

            var controlWidth = control.ControlWidth;
            var isLeftTap = origin.X < this.PageSwitchTapAreaRatio * controlWidth;
            var isRightTap = origin.X > (1 - this.PageSwitchTapAreaRatio) * controlWidth;

            // The left check runs first, so it wins where the bands overlap. With a ratio of 0.6
            // and a width of 1000, X = 500 is in both bands and goes to the previous page.
            if (control.HasColumns && isLeftTap)
            {
                control.MoveToPreviousPage();
            }
            else if (control.HasColumns && isRightTap)
            {
                control.MoveToNextPage();
            }
            else
            {
                // This is reached for middle taps, and for every tap when HasColumns is false.
                this.IsReading = !this.IsReading;
            }
        }
    }
}
