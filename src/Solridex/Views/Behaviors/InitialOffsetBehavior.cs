/*
 * Finds the nearest MenuPresenter, which may be the ScrollViewer itself, and the named reference
 * element. It then sizes that element and scrolls the viewer, and repeats this each time the
 * presenter's size changes. A width of 550 is the switch point. Wider presenters get the fixed
 * ReferenceImageHeight and a scroll to the top. Narrower ones get a height of width times
 * ImageAspectRatio, scrolled down by ScrollingRatio times that height. Attach returns the
 * size-changed subscription, so the base class disposes it. If the presenter or the element is
 * missing, nothing changes and an empty disposable is returned.
 */
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Views;
using velneNex.Umbrella.Views.Behaviors;
using velneNex.Umbrella.Views.Extensions;
using System;
using System.Reactive;
using System.Reactive.Disposables;
using Solridex.Views.Layouting;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Solridex.Views.Behaviors
{
    /// <summary>
    /// Sets the initial offset on a ScrollViewer based on the percentage of an element (specified in XAML) that has
    /// been scrolled.
    /// </summary>
    public class InitialOffsetBehavior : AutoDisposableLoadBehaviorBase<ScrollViewer>
    {
        /// <summary>
        /// The default of 1 scrolls by the full height of the reference element, putting the view
        /// just past it.
        /// </summary>
        public static readonly DependencyProperty ScrollingRatioProperty = DependencyProperty.Register(
            "ScrollingRatio", typeof (double), typeof (InitialOffsetBehavior), new PropertyMetadata(1d));

        public double ScrollingRatio
        {
            get { return (double)GetValue(ScrollingRatioProperty); }
            set { SetValue(ScrollingRatioProperty, value); }
        }

        /// <summary>
        /// Height-to-width factor for narrow layouts; the default of 0 gives the reference element
        /// zero height there.
        /// </summary>
        public static readonly DependencyProperty ImageAspectRatioProperty = DependencyProperty.Register(
            "ImageAspectRatio", typeof (double), typeof (InitialOffsetBehavior), new PropertyMetadata(0d));

        public double ImageAspectRatio
        {
            get { return (double)GetValue(ImageAspectRatioProperty); }
            set { SetValue(ImageAspectRatioProperty, value); }
        }

        public static readonly DependencyProperty ReferenceImageProperty =
            DependencyProperty.Register("ReferenceImageName", typeof (string), typeof (InitialOffsetBehavior),
                new PropertyMetadata(null));

        public string ReferenceImageName
        {
            get { return (string)GetValue(ReferenceImageProperty); }
            set { SetValue(ReferenceImageProperty, value); }
        }

        public static readonly DependencyProperty ReferenceImageHeightProperty =
            DependencyProperty.Register("ReferenceImageHeight", typeof(double), typeof(InitialOffsetBehavior),
                new PropertyMetadata(0.0));

        public double ReferenceImageHeight
        {
            get { return (double)GetValue(ReferenceImageHeightProperty); }
            set { SetValue(ReferenceImageHeightProperty, value); }
        }

        protected override IDisposable Attach()
        {
            var parent = AssociatedObject.FindFirstParent<MenuPresenter>(includeSelf: true);
            var referenceImage = AssociatedObject?.FindName(ReferenceImageName) as FrameworkElement;
            if (parent != null && referenceImage != null)
            {
                // Example: with width 400, ImageAspectRatio 0.5 and ScrollingRatio 0.8, the height
                // becomes 200 and the offset 160.
                if (parent.ActualWidth > 550)
                {
                    referenceImage.Height = ReferenceImageHeight;
                    AssociatedObject.ChangeView(0, 0, null, false);
                }
                else
                {
                    referenceImage.Height = parent.ActualWidth*ImageAspectRatio;
                    var newOffset = (ScrollingRatio*referenceImage.Height);
                    AssociatedObject.ChangeView(0, newOffset, null, false);
                }
                return parent.ObserveSizeChanged()
                    .Subscribe(e => OnSizeChanged(e.EventArgs, referenceImage),
                        e => this.Log().ErrorIfEnabled(() => "An error occurred in InitialOffsetBehavior Loaded subscription.", e));
            }
            return Disposable.Empty;
        }

        private void OnSizeChanged(SizeChangedEventArgs args, FrameworkElement referenceImage)
        {
            var oldWidth = args.PreviousSize.Width;
            var newWidth = args.NewSize.Width;
            // A width of exactly 550 matches neither branch. Narrow resizes always rescale the
            // element, but the offset moves only when shrinking, so widening inside the narrow
            // range keeps the current scroll position.
            if (oldWidth < newWidth && newWidth > 550)
            {
                referenceImage.Height = ReferenceImageHeight;
                AssociatedObject.ChangeView(0, 0, null, false);
            }
            else if (newWidth < 550)
            {
                referenceImage.Height = newWidth * ImageAspectRatio;
                if (oldWidth > newWidth)
                {
                    var newOffset = (ScrollingRatio * referenceImage.Height);
                    AssociatedObject.ChangeView(0, newOffset, null, false);
                }
            }
        }
    }
}
