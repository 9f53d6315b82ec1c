/*
 * Lays out a page's children in fixed bands: a full-width header band along the top, a back-button
 * column at its left edge with the title to its right, a content area between header and footer,
 * and a full-width footer band at the bottom. Measure and Arrange each read the three margin
 * properties once, clamp the size to a minimum, and pass the children to
 * DistributeOperationsWithOverflow with one operation per role in child order. Any children after
 * the fifth get ZeroSize or ZeroRect. Every registered property uses LayoutChanged as its change
 * callback. Arrange relies on the same margins Measure used, so the two passes must see consistent
 * property values.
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
    /// <summary>
    /// Fixed page layout. Children are taken in order: header background, back button, title,
    /// content, footer, then any others. The header band is TopMargin high and the footer band is
    /// BottomMargin high.
    /// </summary>
    public class StandardPageLayoutStrategy : LayoutStrategyBase
    {
        /// <summary>
        /// Sets the back-button column width and the title's x offset, and is copied into the
        /// content's left Padding when IsContentPaddingSet is true. Twice this value is the minimum
        /// width.
        /// </summary>
        public static readonly DependencyProperty LeftMarginProperty = DependencyProperty.Register("LeftMargin", typeof(double), typeof(StandardPageLayoutStrategy), new PropertyMetadata(120d, LayoutChanged));
        /// <summary>
        /// Sets the height of the header band, which holds the header background, back button and
        /// title, and where content begins.
        /// </summary>
        public static readonly DependencyProperty TopMarginProperty = DependencyProperty.Register("TopMargin", typeof(double), typeof(StandardPageLayoutStrategy), new PropertyMetadata(120d, LayoutChanged));
        /// <summary>
        /// Sets the footer band height, which is also subtracted from the content height.
        /// </summary>
        public static readonly DependencyProperty BottomMarginProperty = DependencyProperty.Register("BottomMargin", typeof(double), typeof(StandardPageLayoutStrategy), new PropertyMetadata(40d, LayoutChanged));
        /// <summary>
        /// When true, Measure writes a left Padding of LeftMargin into a Control content child.
        /// </summary>
        public static readonly DependencyProperty IsContentPaddingSetProperty = DependencyProperty.Register("IsContentPaddingSet", typeof(bool), typeof(StandardPageLayoutStrategy), new PropertyMetadata(true, LayoutChanged));
        /// <summary>
        /// Passed to RemoveInnerMargin for the content slot in both passes. The default is a zero
        /// Thickness.
        /// </summary>
        public static readonly DependencyProperty ContentPaddingProperty = DependencyProperty.Register("ContentPadding", typeof(Thickness), typeof(StandardPageLayoutStrategy), new PropertyMetadata(new Thickness(0), LayoutChanged));

        [System.ComponentModel.DefaultValue(120d)]
        [System.ComponentModel.Category("Layout")]
        public double LeftMargin
        {
            get { return (double)GetValue(LeftMarginProperty); }
            set { SetValue(LeftMarginProperty, value); }
        }

        [System.ComponentModel.DefaultValue(120d)]
        [System.ComponentModel.Category("Layout")]
        public double TopMargin
        {
            get { return (double)GetValue(TopMarginProperty); }
            set { SetValue(TopMarginProperty, value); }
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
            get { return (bool) GetValue(IsContentPaddingSetProperty); }
            set { SetValue(IsContentPaddingSetProperty, value); }
        }

        public Thickness ContentPadding
        {
            get { return (Thickness) GetValue(ContentPaddingProperty); }
            set { SetValue(ContentPaddingProperty, value); }
        }

        public override Size Measure(StrategyBasedPanel parent, System.Collections.Generic.IEnumerable<UIElement> children, Size availableSize)
        {
            double leftMargin = LeftMargin;
            double topMargin = TopMargin;
            double bottomMargin = BottomMargin;
            // The size never drops below two left margins wide and two top margins plus the bottom
            // margin high. An infinite available size also falls back to these minimums.
            var minWidth = leftMargin * 2;
            var minHeight = (topMargin * 2) + bottomMargin;
            // With the defaults the minimum is 240 wide and 280 high, so an available size of
            // 200×Infinity yields 240×280.
            var resultWidth = double.IsInfinity(availableSize.Width) || availableSize.Width < minWidth ? minWidth : availableSize.Width;
            var resultHeight = double.IsInfinity(availableSize.Height) || availableSize.Height < minHeight ? minHeight : availableSize.Height;
            var resultSize = new Size(resultWidth, resultHeight);

            // Operations are matched to children by position, so swapping child order in markup
            // swaps their roles.
            children.DistributeOperationsWithOverflow(

                #region children
                headerBackground =>
                    headerBackground.Measure(new Size(resultWidth, topMargin)),
                backButton =>
                    backButton.Measure(new Size(leftMargin, topMargin)),
                title =>
                    title.Measure(new Size(resultWidth - leftMargin, topMargin)),
                content =>
                {
                    // Overwrites the content control's Padding on every measure pass, so a Padding
                    // set elsewhere does not survive while this flag is true.
                    if (IsContentPaddingSet)
                    {
                        // Content that is not a Control is still measured but gets no Padding.
                        var control = content as Control;
                        if (control != null)
                        {
                            // Only the left side is set, which indents the content by LeftMargin.
                            // That matches the title's x offset in Arrange.
                            control.Padding = new Thickness(leftMargin, 0, 0, 0);
                        }
                    }

                    // Content gets the height left between the header and footer bands, less
                    // ContentPadding. With the defaults and height 800 that is 800-(120+40)=640.
                    var freeSpace = new Size(resultWidth, resultHeight - (topMargin + bottomMargin));
                    content.Measure(freeSpace.RemoveInnerMargin(ContentPadding));
                },
                footer =>
                    footer.Measure(new Size(resultWidth, bottomMargin)),
                other =>
                    other.Measure(ZeroSize));
            #endregion

            // The returned size comes only from the margins and availableSize. Children's desired
            // sizes never change it.
            return resultSize;
        }

        public override Size Arrange(StrategyBasedPanel parent, System.Collections.Generic.IEnumerable<UIElement> children, Size finalSize)
        {
            double leftMargin = LeftMargin;
            double topMargin = TopMargin;
            double bottomMargin = BottomMargin;
            var minWidth = leftMargin * 2;
            // Unlike Measure, this minimum height leaves out the bottom margin.
            var minHeight = topMargin * 2;
            // Math.Max keeps finalSize unless it is smaller than the minimum. For example, 300×200
            // with the defaults gives 300×240.
            var resultWidth = Math.Max(finalSize.Width, minWidth);
            var resultHeight = Math.Max(finalSize.Height, minHeight);
            var resultSize = new Size(resultWidth, resultHeight);

            children.DistributeOperationsWithOverflow(

                #region children
                headerBackground =>
                    headerBackground.Arrange(new Rect(0, 0, resultWidth, topMargin)),
                backButton =>
                    backButton.Arrange(new Rect(0, 0, leftMargin, topMargin)),
                title =>
                {
                    // The title fills the header row to the right of the back-button column. At
                    // width 1000 it is 1000-120=880 wide.
                    var titleWidth = resultWidth - leftMargin;
                    var titleHeight = topMargin;
                    var finalRect = new Rect(leftMargin, 0, titleWidth, titleHeight);
                    title.Arrange(finalRect);
                },
                content =>
                {
                    // The header bands overlap: the background spans the full width behind both
                    // the back button and the title. Math.Max keeps the content height
                    // non-negative. At the 240 minimum height with the defaults, content gets
                    // 240-(120+40)=80.
                    var freeSpace = new Rect(0, topMargin, resultWidth, Math.Max(0, resultHeight - (topMargin + bottomMargin)));
                    content.Arrange(freeSpace.RemoveInnerMargin(ContentPadding));
                },
                footer =>
                    footer.Arrange(new Rect(0, resultHeight - bottomMargin, resultWidth, bottomMargin)),
                other =>
                    other.Arrange(ZeroRect));
            #endregion
            // The returned size can be larger than finalSize when finalSize is below the minimums.
            return resultSize;
        }
    }
}
