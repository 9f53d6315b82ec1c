/*
 * Lays out a page whose children come in this order: header background, back button, title,
 * content and footer. The title's desired height, clamped between HeaderMinHeight and
 * HeaderMaxHeight, sets the header band. The back button takes a LeftMargin by HeaderMinHeight
 * cell at top left, and the title fills the header to its right. The footer takes a BottomMargin
 * strip at the bottom, the content fills the space between, and the overflow handler gives any
 * further child zero size. Every property registers LayoutChanged, so an edit remeasures the
 * attached panel.
 */
using System;
using System.Linq;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Views.Extensions;
using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace velneNex.Umbrella.Views.Panels.Strategies
{
    public class VariableHeaderPageLayoutStrategy : LayoutStrategyBase
    {
        public static readonly DependencyProperty LeftMarginProperty = DependencyProperty.Register("LeftMargin", typeof(double), typeof(VariableHeaderPageLayoutStrategy), new PropertyMetadata(120d, LayoutChanged));
        public static readonly DependencyProperty BottomMarginProperty = DependencyProperty.Register("BottomMargin", typeof(double), typeof(VariableHeaderPageLayoutStrategy), new PropertyMetadata(40d, LayoutChanged));
        public static readonly DependencyProperty IsContentPaddingSetProperty = DependencyProperty.Register("IsContentPaddingSet", typeof(bool), typeof(VariableHeaderPageLayoutStrategy), new PropertyMetadata(true, LayoutChanged));
        /// <summary>
        /// ContentPadding is taken off the content's slot in both passes, on top of any Padding set
        /// through IsContentPaddingSet.
        /// </summary>
        public static readonly DependencyProperty ContentPaddingProperty = DependencyProperty.Register("ContentPadding", typeof(Thickness), typeof(VariableHeaderPageLayoutStrategy), new PropertyMetadata(new Thickness(0), LayoutChanged));
        public static readonly DependencyProperty HeaderMaxHeightProperty = DependencyProperty.Register("HeaderMaxHeight", typeof(double), typeof(VariableHeaderPageLayoutStrategy), new PropertyMetadata(120d, LayoutChanged));
        public static readonly DependencyProperty HeaderMinHeightProperty = DependencyProperty.Register("HeaderMinHeight", typeof(double), typeof(VariableHeaderPageLayoutStrategy), new PropertyMetadata(60d, LayoutChanged));

        [System.ComponentModel.DefaultValue(120d)]
        [System.ComponentModel.Category("Layout")]
        public double LeftMargin
        {
            get { return (double)GetValue(LeftMarginProperty); }
            set { SetValue(LeftMarginProperty, value); }
        }

        [System.ComponentModel.DefaultValue(120d)]
        [System.ComponentModel.Category("Layout")]
        public double HeaderMaxHeight
        {
            get { return (double)GetValue(HeaderMaxHeightProperty); }
            set { SetValue(HeaderMaxHeightProperty, value); }
        }

        [System.ComponentModel.DefaultValue(60d)]
        [System.ComponentModel.Category("Layout")]
        public double HeaderMinHeight
        {
            get { return (double)GetValue(HeaderMinHeightProperty); }
            set { SetValue(HeaderMinHeightProperty, value); }
        }

        [System.ComponentModel.DefaultValue(40d)]
        [System.ComponentModel.Category("Layout")]
        public double BottomMargin
        {
            get { return (double)GetValue(BottomMarginProperty); }
            set { SetValue(BottomMarginProperty, value); }
        }

        [System.ComponentModel.DefaultValue(true)]
        [System.ComponentModel.Category("Layout")]
        public bool IsContentPaddingSet
        {
            get { return (bool)GetValue(IsContentPaddingSetProperty); }
            set { SetValue(IsContentPaddingSetProperty, value); }
        }

        public Thickness ContentPadding
        {
            get { return (Thickness)GetValue(ContentPaddingProperty); }
            set { SetValue(ContentPaddingProperty, value); }
        }

        /// <summary>
        /// Infinite or too-small space is replaced by minimums of twice LeftMargin wide and twice
        /// HeaderMinHeight tall, and that size is returned rather than anything from the children.
        /// With defaults and 800 by infinity available, the result is 800 by 120.
        /// </summary>
        public override Size Measure(StrategyBasedPanel parent, System.Collections.Generic.IEnumerable<UIElement> children, Size availableSize)
        {
            double leftMargin = LeftMargin;
            double bottomMargin = BottomMargin;
            var minWidth = leftMargin * 2;
            var minHeight = HeaderMinHeight * 2;
            var resultWidth = double.IsInfinity(availableSize.Width) || availableSize.Width < minWidth ? minWidth : availableSize.Width;
            var resultHeight = double.IsInfinity(availableSize.Height) || availableSize.Height < minHeight ? minHeight : availableSize.Height;
            var resultSize = new Size(resultWidth, resultHeight);

            var childrens = children.ToArray();
            var headerDesiredHeight = HeaderMinHeight;

            // The title is measured first, since its clamped height decides the header height
            // every other slot uses. With defaults, a title wanting 90 gives 90, one wanting 200
            // gives 120, and one wanting 30 gives 60. With fewer than three children the header
            // stays at HeaderMinHeight.
            if (childrens.Length > 2)
            {
                var control = childrens[2];
                control.Measure(new Size(resultWidth - leftMargin, HeaderMaxHeight));
                headerDesiredHeight = Math.Max(HeaderMinHeight, Math.Min(HeaderMaxHeight, control.DesiredSize.Height));
            }

            // The lambdas are passed in child order. The title's lambda is empty because index 2
            // was already measured above.
            children.DistributeOperationsWithOverflow(

                #region children
                headerBackground =>
                    headerBackground.Measure(new Size(resultWidth, headerDesiredHeight)),
                backButton =>
                    backButton.Measure(new Size(leftMargin, HeaderMinHeight)),
                title =>
                {
                },
                content =>
                {
                    // Runs on every measure pass, so any Padding the content Control carried is
                    // replaced by LeftMargin on the left and zero elsewhere.
                    if (IsContentPaddingSet)
                    {
                        childrens[3].Maybe<Control>(c =>
                        {
                            c.Padding = new Thickness(leftMargin, 0, 0, 0);
                        });
                    }
                    // Content gets the height left under the header and above the footer, never
                    // below zero. For example, 500 minus (90 + 40) leaves 370 before
                    // ContentPadding is removed.
                    var freeSpace = new Size(resultWidth, Math.Max(0, resultHeight - (headerDesiredHeight + bottomMargin)));
                    childrens[3].Measure(freeSpace.RemoveInnerMargin(ContentPadding));

                },
                footer =>
                    footer.Measure(new Size(resultWidth, bottomMargin)),
                other =>
                    other.Measure(ZeroSize));
            #endregion
            return resultSize;
        }

        /// <summary>
        /// Sums the Top and Bottom margins of a FrameworkElement, so 10 and 15 give 25; any other
        /// UIElement gives 0.
        /// </summary>
        double ExtractTitleTopMargin(UIElement title)
        {
            var fe = title as FrameworkElement;
            if (fe != null)
            {
                var m = fe.Margin;
                return m.Top + m.Bottom;
            }

            return 0;
        }

        /// <summary>
        /// Applies the same minimum size as Measure through Math.Max, and places children from the
        /// title's DesiredSize recorded during Measure.
        /// </summary>
        public override Size Arrange(StrategyBasedPanel parent, System.Collections.Generic.IEnumerable<UIElement> children, Size finalSize)
        {
            double leftMargin = LeftMargin;
            double bottomMargin = BottomMargin;
            var minWidth = leftMargin * 2;
            var resultWidth = Math.Max(finalSize.Width, minWidth);
            var resultHeight = Math.Max(finalSize.Height, HeaderMinHeight * 2);
            var resultSize = new Size(resultWidth, resultHeight);

            var childrens = children.ToArray();
            var titleControlFinalHeight = 0d;

            // Recomputes the header height from the title's DesiredSize with the same clamp as
            // Measure. With fewer than three children it stays 0, so the header background is
            // arranged zero tall.
            if (childrens.Length > 2)
            {
                var desiredHeight = childrens[2].DesiredSize.Height;
                titleControlFinalHeight = Math.Min(HeaderMaxHeight, Math.Max(HeaderMinHeight, desiredHeight));
            }

            children.DistributeOperationsWithOverflow(

                #region children
                headerBackground =>
                    headerBackground.Arrange(new Rect(0, 0, resultWidth, titleControlFinalHeight)),
                backButton =>
                    backButton.Arrange(new Rect(0, 0, leftMargin, HeaderMinHeight)),
                title =>
                {
                    // The title starts at LeftMargin beside the back button and spans the full
                    // clamped header height, even when it desired less.
                    var controlHeight = titleControlFinalHeight;
                    var controlWidth = resultWidth - leftMargin;
                    var finalRect = new Rect(leftMargin, 0, controlWidth, controlHeight);
                    title.Arrange(finalRect);
                },
                content =>
                {
                    // With a final height of 600, a 90 header and a 40 footer, content spans y 90
                    // to 560 before ContentPadding is removed.
                    var freeSpace = new Rect(0, titleControlFinalHeight, resultWidth, Math.Max(0, resultHeight - (titleControlFinalHeight + bottomMargin)));
                    content.Arrange(freeSpace.RemoveInnerMargin(ContentPadding));
                },
                footer =>
                    footer.Arrange(new Rect(0, resultHeight - bottomMargin, resultWidth, bottomMargin)),
                other =>
                    other.Arrange(ZeroRect));
            #endregion

            return resultSize;
        }
    }
}
