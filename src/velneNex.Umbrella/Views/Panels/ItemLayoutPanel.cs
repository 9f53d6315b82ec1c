/*
 * Lays out a panel's children in a fixed item pattern: a square at the top left, a title strip to
 * its right, a details area under the title, and zero-sized space for the rest. Each of the four
 * dependency properties invalidates measure when it changes, and the nested strategy reads them
 * again on every measure and arrange pass. Measure and arrange compute the same height, width and
 * right-column geometry, so both passes place children the same way. When details may expand, both
 * passes report the details height plus the title height if that is taller than the computed
 * height.
 */
using System;
using System.ComponentModel;
using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.Views.Panels {

    public class ItemLayoutPanel : StrategyBasedPanel {

        private const double InterelementMarginDefaultValue = 15;
        private const double TitleHeightDefaultValue = 30;
        private const double SquareSizeDefaultValue = 50;

        /// <summary>
        /// Setting Strategy here runs the base class change callback, which attaches this strategy
        /// and invalidates measure, so the first layout pass already uses it.
        /// </summary>
        public ItemLayoutPanel() {
            Strategy = new ItemLayoutStrategy(this);
        }

        /// <summary>
        /// LayoutChanged invalidates measure when this value changes; the three properties below
        /// use the same callback.
        /// </summary>
        public static readonly DependencyProperty SquareSizeProperty =
            DependencyProperty.Register("SquareSize", typeof(double), typeof(ItemLayoutPanel), new PropertyMetadata(SquareSizeDefaultValue, LayoutChanged));

        [DefaultValue(SquareSizeDefaultValue)]
        public double SquareSize {
            get { return (double)GetValue(SquareSizeProperty); }
            set { SetValue(SquareSizeProperty, value); }
        }

        public static readonly DependencyProperty InterelementMarginProperty =
            DependencyProperty.Register("InterelementMargin", typeof(double), typeof(ItemLayoutPanel), new PropertyMetadata(InterelementMarginDefaultValue, LayoutChanged));

        [DefaultValue(InterelementMarginDefaultValue)]
        public double InterelementMargin {
            get { return (double)GetValue(InterelementMarginProperty); }
            set { SetValue(InterelementMarginProperty, value); }
        }

        public static readonly DependencyProperty TitleHeightProperty =
            DependencyProperty.Register("TitleHeight", typeof(double), typeof(ItemLayoutPanel), new PropertyMetadata(TitleHeightDefaultValue, LayoutChanged));

        [DefaultValue(TitleHeightDefaultValue)]
        public double TitleHeight {
            get { return (double)GetValue(TitleHeightProperty); }
            set { SetValue(TitleHeightProperty, value); }
        }

        public static readonly DependencyProperty AllowDetailsExpandProperty =
            DependencyProperty.Register("AllowDetailsExpand", typeof(bool), typeof(ItemLayoutPanel), new PropertyMetadata(false, LayoutChanged));

        [DefaultValue(false)]
        public bool AllowDetailsExpand {
            get { return (bool)GetValue(AllowDetailsExpandProperty); }
            set { SetValue(AllowDetailsExpandProperty, value); }
        }

        /// <summary>
        /// Reads its layout settings from the panel passed at construction rather than from the
        /// panel argument of each call.
        /// </summary>
        internal class ItemLayoutStrategy : IPanelStrategy {

            private readonly ItemLayoutPanel _itemLayoutPanel;

            internal ItemLayoutStrategy(ItemLayoutPanel itemLayoutPanel) {
                _itemLayoutPanel = itemLayoutPanel;
            }

            /// <summary>
            /// Returning null means the base panel's attachment holder has nothing to dispose for
            /// this strategy.
            /// </summary>
            IDisposable IPanelStrategy.Attach(StrategyBasedPanel panel) {
                return null;
            }

            Size IPanelStrategy.Measure(StrategyBasedPanel panel, System.Collections.Generic.IEnumerable<UIElement> children, Size availableSize) {
                var squareSize = _itemLayoutPanel.SquareSize;
                var height = CalculateHeight(availableSize);
                var width = CalculateWidth(availableSize);
                var interelementMargin = _itemLayoutPanel.InterelementMargin;
                var titleHeight = _itemLayoutPanel.TitleHeight;
                // The right column starts after the square and the margin; with SquareSize 50,
                // InterelementMargin 15 and width 400 it is 335 wide.
                var rightPartWidth = width - (squareSize + interelementMargin);
                // This holds the computed width and height, which is what the method returns when
                // details do not expand.
                var zeroSize = new Size(width, height);
                var allowDetailsExpand = _itemLayoutPanel.AllowDetailsExpand;

                // A zero computed height or width returns the shared ZeroSize without measuring
                // any child.
                if (height < double.Epsilon || width < double.Epsilon) {
                    return ZeroSize;
                }

                UIElement detailsControl = null;

                // Each lambda measures one slot of the layout; which children reach which lambda
                // is decided by DistributeOperationsWithOverflow.
                children.DistributeOperationsWithOverflow(
                    icon => icon.Measure(new Size(squareSize, squareSize)),
                    title => title.Measure(new Size(rightPartWidth, titleHeight)),
                    details => {
                        detailsControl = details;
                        // Expanding details get unlimited height, so their DesiredSize reflects
                        // their full content; otherwise they fit what is left under the title,
                        // e.g. 50 - 30 = 20 with the default values.
                        var detailsHeight = allowDetailsExpand ? double.PositiveInfinity : (height - titleHeight);
                        details.Measure(new Size(rightPartWidth, detailsHeight));
                    },
                    other => other.Measure(ZeroSize));

                if (allowDetailsExpand && detailsControl != null) {
                    // Example: with a computed height of 50, a title height of 30 and details
                    // wanting 120, the panel asks for 150; details wanting 10 leave it at 50.
                    var minHeightRequiredForDetails = Math.Max(height, detailsControl.DesiredSize.Height + titleHeight);
                    return new Size(width, minHeightRequiredForDetails);
                }

                return zeroSize;
            }

            Size IPanelStrategy.Arrange(StrategyBasedPanel panel, System.Collections.Generic.IEnumerable<UIElement> children, Size finalSize) {
                var squareSize = _itemLayoutPanel.SquareSize;
                var height = CalculateHeight(finalSize);
                var width = CalculateWidth(finalSize);
                var interelementMargin = _itemLayoutPanel.InterelementMargin;
                var titleHeight = _itemLayoutPanel.TitleHeight;
                var rightPartXPos = squareSize + interelementMargin;
                var rightPartWidth = width - rightPartXPos;
                var zeroSize = new Size(width, height);
                var allowDetailsExpand = _itemLayoutPanel.AllowDetailsExpand;

                if (height < double.Epsilon || width < double.Epsilon) {
                    return ZeroSize;
                }

                UIElement detailsControl = null;

                children.DistributeOperationsWithOverflow(
                    icon => icon.Arrange(new Rect(0, 0, squareSize, squareSize)),
                    title => title.Arrange(new Rect(rightPartXPos, 0, rightPartWidth, titleHeight)),
                    details => {
                        detailsControl = details;
                        var detailsYPos = titleHeight;
                        // Expanding details are given the height they asked for during measure;
                        // otherwise they fill from the bottom of the title down to the computed
                        // height.
                        var detailsHeight = allowDetailsExpand ? details.DesiredSize.Height : (height - detailsYPos);
                        details.Arrange(new Rect(rightPartXPos, detailsYPos, rightPartWidth, detailsHeight));
                    },
                    other => other.Arrange(ZeroRect));

                if (allowDetailsExpand && detailsControl != null) {
                    var minHeightRequiredForDetails = Math.Max(height, detailsControl.DesiredSize.Height + titleHeight);
                    return new Size(width, minHeightRequiredForDetails);
                }

                return zeroSize;
            }

            /// <summary>
            /// Height follows SquareSize whenever that is a finite number, so the row is exactly
            /// one square tall; only a NaN or infinite SquareSize falls back to the panel's Height,
            /// then to the offered height, then to 200 when that is unbounded.
            /// </summary>
            private double CalculateHeight(Size size) {
                var squareSize = _itemLayoutPanel.SquareSize;
                if (!double.IsNaN(squareSize) && !double.IsInfinity(squareSize)) {
                    return squareSize;
                }
                var height = _itemLayoutPanel.Height;
                if (Math.Abs(height - 0) < double.Epsilon || double.IsNaN(height)) {
                    height = size.Height;
                }
                if (double.IsInfinity(height)) {
                    height = 200;
                }
                return height;
            }

            /// <summary>
            /// Width uses the panel's Width, falls back to the offered width when Width is zero or
            /// NaN, and to 400 when the result is infinite, so an unbounded offer still gives a
            /// finite width.
            /// </summary>
            private double CalculateWidth(Size size) {
                var width = _itemLayoutPanel.Width;
                if (Math.Abs(width - 0) < double.Epsilon || double.IsNaN(width)) {
                    width = size.Width;
                }
                if (double.IsInfinity(width)) {
                    width = 400;
                }
                return width;
            }
        }
    }
}
