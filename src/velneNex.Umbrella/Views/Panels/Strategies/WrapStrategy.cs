/*
 * Places children in equal ElementSize cells, filling rows left to right with the inter-element
 * margins between them. A new row starts when the next cell would pass the available width, or
 * when a child has IsWrappingBreak set. Measure counts rows to estimate the height, while Arrange
 * positions each child and returns the height it actually used. Every property registers
 * LayoutChanged, so a change remeasures the attached panel.
 */
using System.Linq;
using Windows.Foundation;
using Windows.UI.Xaml;

namespace velneNex.Umbrella.Views.Panels.Strategies
{
    public class WrapStrategy : LayoutStrategyBase
    {
        public static readonly DependencyProperty ElementSizeProperty = DependencyProperty.Register("ElementSize", typeof(Size), typeof(WrapStrategy), new PropertyMetadata(new Size(200, 100), LayoutChanged));
        public static readonly DependencyProperty InterElementVerticalMarginProperty = DependencyProperty.Register("InterElementVerticalMargin", typeof(double), typeof(WrapStrategy), new PropertyMetadata(25d, LayoutChanged));
        public static readonly DependencyProperty InterElementHorizontalMarginProperty = DependencyProperty.Register("InterElementHorizontalMargin", typeof(double), typeof(WrapStrategy), new PropertyMetadata(25d, LayoutChanged));
        /// <summary>
        /// Set on each child rather than on the strategy; a true value forces that child to the
        /// start of a new row.
        /// </summary>
        public static readonly DependencyProperty IsWrappingBreakProperty = DependencyProperty.RegisterAttached("IsWrappingBreak", typeof(bool), typeof(WrapStrategy), new PropertyMetadata(false, LayoutChanged));

        [System.ComponentModel.Description("Size of an element")]
        [System.ComponentModel.Category("Layout")]
        public Size ElementSize
        {
            get { return (Size)GetValue(ElementSizeProperty); }
            set { SetValue(ElementSizeProperty, value); }
        }

        [System.ComponentModel.Description("Vertical margin between elements")]
        [System.ComponentModel.Category("Layout")]
        public double InterElementVerticalMargin
        {
            get { return (double)GetValue(InterElementVerticalMarginProperty); }
            set { SetValue(InterElementVerticalMarginProperty, value); }
        }

        [System.ComponentModel.Description("Horizontal margin between elements")]
        [System.ComponentModel.Category("Layout")]
        public double InterElementHorizontalMargin
        {
            get { return (double)GetValue(InterElementHorizontalMarginProperty); }
            set { SetValue(InterElementHorizontalMarginProperty, value); }
        }

        public static void SetIsWrappingBreak(UIElement element, bool value)
        {
            element.SetValue(IsWrappingBreakProperty, value);
        }

        public static bool GetIsWrappingBreak(UIElement element)
        {
            return (bool)element.GetValue(IsWrappingBreakProperty);
        }

        /// <summary>
        /// Every child is measured at exactly ElementSize, and the width returned is just the
        /// available width.
        /// </summary>
        public override Size Measure(StrategyBasedPanel parent, System.Collections.Generic.IEnumerable<UIElement> children, Size availableSize)
        {
            double availableWidth = availableSize.Width;

            double currentWidth = 0;
            double resultHeight = 0;

            // The first row is counted up front, trailing vertical margin included, so any
            // non-empty panel measures at least ElementSize.Height plus that margin.
            if (children.Any())
            {
                resultHeight += ElementSize.Height + InterElementVerticalMargin;
            }

            foreach (UIElement uiElement in children)
            {
                uiElement.Measure(ElementSize);

                // The fit test runs before placing the child. At width 500 with 200-wide cells and
                // 25 margins, children fit at 0 and 225, then the third would need 650 and starts
                // row two, so three children give 250. A break child always takes the else branch,
                // even when it is first, which adds a row.
                if (currentWidth + ElementSize.Width <= availableWidth && !GetIsWrappingBreak(uiElement))
                {
                    currentWidth += ElementSize.Width + InterElementHorizontalMargin;
                }
                else
                {
                    currentWidth = ElementSize.Width + InterElementHorizontalMargin;
                    resultHeight += ElementSize.Height + InterElementVerticalMargin;
                }
            }

            return new Size(availableWidth, resultHeight);
        }

        /// <summary>
        /// Unlike Measure, the wrap test runs after placing a child and checks whether the next
        /// cell would still fit.
        /// </summary>
        public override Size Arrange(StrategyBasedPanel parent, System.Collections.Generic.IEnumerable<UIElement> children, Size finalSize)
        {
            double availableWidth = finalSize.Width;

            double xOffset = 0;
            double yOffset = 0;

            foreach (UIElement uiElement in children)
            {
                // A break moves to a new row before placing the child, unless the previous child
                // already wrapped and this child is at the start of a fresh row.
                if (GetIsWrappingBreak(uiElement) && (xOffset > 0 || yOffset == 0))
                {
                    xOffset = 0;
                    yOffset += ElementSize.Height + InterElementVerticalMargin;
                }

                uiElement.Arrange(new Rect(xOffset, yOffset, ElementSize.Width, ElementSize.Height));

                xOffset += ElementSize.Width + InterElementHorizontalMargin;

                // At width 500, a child at 0 leaves xOffset 225, and 425 fits. A child at 225
                // leaves 450, and 650 does not fit, so the next child goes to (0, 125).
                if (xOffset + ElementSize.Width > availableWidth)
                {
                    xOffset = 0;
                    yOffset += ElementSize.Height + InterElementVerticalMargin;
                }
            }

            // A partly filled last row adds one cell height. If the last child wrapped, yOffset
            // already includes a full row step, so only its margin is taken back. Three children
            // at width 500 end at yOffset 125 and xOffset 225, giving 225.
            var resultHeight = yOffset;
            if (xOffset > 0)
            {
                resultHeight += ElementSize.Height;
            }
            else
            {
                resultHeight -= InterElementVerticalMargin;
            }

            return new Size(availableWidth, resultHeight);
        }
    }
}
