using System;
using System.Linq;
using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace ApplicationFramework.Views.Controls
{
    /// <summary>
    /// A panel that arranges children in multiples rows or columns that wrap in the opposites direction
    /// if needed.
    /// Must be configured to use HorizontalAlignment.Center or Stretch
    /// </summary>
    public class WrappingPanel : Panel
    {
        /// <summary>
        /// The orientation <see cref="Windows.UI.Xaml.DependencyProperty"/>.
        /// </summary>
        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register(
            "Orientation",
            typeof(Orientation),
            typeof(WrappingPanel),
            new PropertyMetadata(Orientation.Vertical)
        );

        /// <summary>
        /// The orientation.
        /// </summary>
        public Orientation Orientation
        {
            get { return (Orientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        /// <summary>
        /// Internal per-child attached value written during horizontal measure; -1 means the child
        /// has not been assigned to a row yet.
        /// </summary>
        internal static readonly DependencyProperty RowProperty = DependencyProperty.Register(
            "Row",
            typeof(int),
            typeof(WrappingPanel),
            new PropertyMetadata(-1)
        );

        /// <summary>
        /// The max number of rows <see cref="Windows.UI.Xaml.DependencyProperty"/>.
        /// </summary>
        public static readonly DependencyProperty MaxNumberOfRowsOrColumnsProperty = DependencyProperty.Register(
            "MaxNumberOfRowsOrColumns",
            typeof(int),
            typeof(WrappingPanel),
            new PropertyMetadata(int.MaxValue)
            );

        /// <summary>
        /// The max number of visible rows.
        /// </summary>
        public int MaxNumberOfRowsOrColumns
        {
            get { return (int)GetValue(MaxNumberOfRowsOrColumnsProperty); }
            set { SetValue(MaxNumberOfRowsOrColumnsProperty, value); }
        }

        /// <summary>
        /// The HasReachedMaxNumberRows read-only <see cref="Windows.UI.Xaml.DependencyProperty"/>
        /// </summary>
        public static readonly DependencyProperty HasReachedMaxNumberProperty = DependencyProperty.Register(
            "HasReachedMaxNumber",
            typeof(bool),
            typeof (WrappingPanel),
            new PropertyMetadata(false)
            );

        /// <summary>
        /// Indicates if the max number of rows or columns has been reached.
        /// </summary>
        public bool HasReachedMaxNumber
        {
            get { return (bool)GetValue(HasReachedMaxNumberProperty); }
            set { SetValue(HasReachedMaxNumberProperty, value); }
        }

        /// <summary>
        /// Provides the behavior for the Measure pass of Silverlight layout. Classes can override this method to define their own Measure pass behavior.
        /// </summary>
        /// <returns>
        /// The size that this object determines it needs during layout, based on its calculations of child object allotted sizes.
        /// </returns>
        /// <param name="availableSize">The available size that parent elements can give to child elements.</param>
        protected override Size MeasureOverride(Size availableSize)
        {
            // Only the wrapping axis is seeded from availableSize; the other axis starts at zero
            // and grows as rows or columns are added.
            var finalSize = GetOrientedFinalSize(availableSize);
            double rowHeight = 0;
            double columnWidth = 0;
            int row = 0;
            int column = 0;
            double width = 0;
            double height = 0;

            foreach (UIElement child in Children)
            {
                // Children are measured with the full available size, not the space left in the
                // current row or column.
                child.Measure(availableSize);

                if (Orientation == Orientation.Horizontal)
                {
                    width += child.DesiredSize.Width;

                    // Wrap when the running width overflows. For example, with widths 100, 100,
                    // 100 in 250 available, the third child starts row 1 with width reset to 100.
                    if (width > availableSize.Width)
                    {
                        ++row;

                        // Children beyond the limit are not counted in the size and are given a
                        // row past the limit, so no visible row includes them.
                        if (row >= MaxNumberOfRowsOrColumns)
                        {
                            child.SetValue(RowProperty, row);
                            continue;
                        }

                        width = child.DesiredSize.Width;

                        // The finished row's height is added only when a wrap happens; the last
                        // row is added in CalculateOrientedFinalSize.
                        finalSize.Height += rowHeight;
                        rowHeight = child.DesiredSize.Height;
                    }
                    else
                    {
                        rowHeight = Math.Max(child.DesiredSize.Height, rowHeight);
                    }

                    // GetXOffset later sums widths per row from this value, so measure must run
                    // before arrange for centering to be correct.
                    child.SetValue(RowProperty, row);
                }
                else
                {
                    height += child.DesiredSize.Height;

                    // Vertical mode records no RowProperty, so GetXOffset is used only by
                    // horizontal arrange.
                    if (height > availableSize.Height)
                    {
                        ++column;

                        if (column >= MaxNumberOfRowsOrColumns)
                        {
                            break;
                        }

                        height = child.DesiredSize.Height;

                        finalSize.Width += columnWidth;
                        columnWidth = child.DesiredSize.Width;
                    }
                    else
                    {
                        columnWidth = Math.Max(child.DesiredSize.Width, columnWidth);
                    }
                }
            }

            // An unbounded width cannot be returned as a desired size, so the row width is used.
            if (Orientation == Orientation.Horizontal && double.IsInfinity(finalSize.Width))
            {
                finalSize.Width = width;
            }

            // rowHeight and columnWidth hold the open last row or column, which has not been added
            // yet.
            return CalculateOrientedFinalSize(finalSize, rowHeight, columnWidth, height);
        }

        /// <summary>
        /// Calculates the Measure() desired size, depending on Wrapping panel' orientation.
        /// </summary>
        /// <param name="finalSize">The <see cref="Size"/> currently calculated.</param>
        /// <param name="rowHeight">The height of the current row.</param>
        /// <param name="columnWidth">The width of the current column.</param>
        /// <param name="height">The total calculated height.</param>
        /// <returns>The oriented final size.</returns>
        private Size CalculateOrientedFinalSize(Size finalSize, double rowHeight, double columnWidth, double height)
        {
            if (Orientation == Orientation.Horizontal)
            {
                finalSize.Height += rowHeight;
            }
            else
            {
                finalSize.Width += columnWidth;
                // An unbounded height (for example inside a vertical ScrollViewer) cannot be
                // returned as a desired size, so the last column's height is used instead.
                if (double.IsInfinity(finalSize.Height))
                {
                    finalSize.Height = height;
                }
            }

            return finalSize;
        }

        /// <summary>
        /// Gets the oriented final size.
        /// </summary>
        /// <param name="availableSize">Size of the available.</param>
        /// <returns></returns>
        private Size GetOrientedFinalSize(Size availableSize)
        {
            // The wrapping axis takes the available extent and the other axis starts at zero.
            if (Orientation != Orientation.Horizontal)
            {
                return new Size { Height = availableSize.Height };
            }

            return new Size { Width = availableSize.Width };
        }

        /// <summary>
        /// When implemented in a derived class, returns class-specific layout.
        /// </summary>
        /// <returns>
        /// The actual size that is used after the element is arranged in layout.
        /// </returns>
        /// <param name="finalSize">The final area within the parent that this object should use to arrange itself and its children.</param>
        protected override Size ArrangeOverride(Size finalSize)
        {
            var finalRect = new Rect(0, 0, finalSize.Width, finalSize.Height);

            if (Orientation == Orientation.Horizontal)
            {
                ArrangeHorizontally(finalRect, finalSize);
            }
            else
            {
                ArrangeVertically(finalRect, finalSize);
            }

            return finalSize;
        }

        /// <summary>
        /// Arranges vertically.
        /// </summary>
        /// <param name="finalRect">The final rect.</param>
        /// <param name="finalSize">The final size.</param>
        private void ArrangeVertically(Rect finalRect, Size finalSize)
        {
            double maxChildColumnWidth = 0;
            int column = 0;
            var maxVisibleColumnReached = false;

            foreach (UIElement child in Children)
            {
                // Wrapping is based on finalSize from the arrange pass, which may differ from the
                // size used during measure.
                if (maxVisibleColumnReached || child.DesiredSize.Height + finalRect.Y > finalSize.Height)
                {
                    ++column;

                    if (column >= MaxNumberOfRowsOrColumns)
                    {
                        maxVisibleColumnReached = true;
                        // The remaining children are arranged to an empty rect so they do not
                        // render in vertical mode.
                        child.Arrange(new Rect(0, 0, 0, 0));
                        continue;
                    }
                    else
                    {
                        finalRect.Y = 0;
                        finalRect.X += maxChildColumnWidth;
                        maxChildColumnWidth = 0;
                    }
                }

                // Each child gets its own desired size, not the column width, so narrower children
                // are left-aligned within their column.
                child.Arrange(new Rect(finalRect.X, finalRect.Y, child.DesiredSize.Width, child.DesiredSize.Height));
                finalRect.Y += child.DesiredSize.Height;

                maxChildColumnWidth = Math.Max(child.DesiredSize.Width, maxChildColumnWidth);
            }

            // This is set during arrange, so bindings on it update after layout.
            HasReachedMaxNumber = maxVisibleColumnReached;
        }

        /// <summary>
        /// Arranges horizontally.
        /// </summary>
        /// <param name="finalRect">The final rect.</param>
        /// <param name="finalSize">The final size.</param>
        private void ArrangeHorizontally(Rect finalRect, Size finalSize)
        {
            double maxChildRowHeight = 0;
            double xOffset = 0;
            var row = 0;

            xOffset = GetXOffset(row, finalSize);
            finalRect.X = xOffset;

            var maxVisibleRowReached = false;

            foreach (UIElement child in Children)
            {
                // Row breaks are decided again here from X position plus width, which includes the
                // alignment offset.
                if (maxVisibleRowReached || child.DesiredSize.Width + finalRect.X > finalSize.Width)
                {
                    ++row;

                    if (row >= MaxNumberOfRowsOrColumns)
                    {
                        // Overflowing children are arranged to an empty rect so they do not
                        // render. Once the flag is set, later children are also arranged to an
                        // empty rect.
                        child.Arrange(new Rect(0, 0, 0, 0));
                        maxVisibleRowReached = true;
                    }
                    else
                    {

                        xOffset = GetXOffset(row, finalSize);
                        finalRect.X = xOffset;
                        finalRect.Y += maxChildRowHeight;
                        maxChildRowHeight = 0;
                    }
                }

                // After the limit is reached, this stays false for every remaining child.
                if (!maxVisibleRowReached)
                {
                    child.Arrange(new Rect(finalRect.X, finalRect.Y, child.DesiredSize.Width, child.DesiredSize.Height));
                    finalRect.X += child.DesiredSize.Width;

                    maxChildRowHeight = Math.Max(child.DesiredSize.Height, maxChildRowHeight);
                }
            }

            HasReachedMaxNumber = maxVisibleRowReached;
        }

        /// <summary>
        /// Gets the X offset.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="finalSize">The final size.</param>
        /// <returns></returns>
        private double GetXOffset(int row, Size finalSize)
        {
            // For Left alignment no row width is needed; otherwise rows are offset using widths
            // from RowProperty.
            if (HorizontalAlignment == Windows.UI.Xaml.HorizontalAlignment.Left)
            {
                return 0;
            }

            var rowSize = Children.Where(c => (int)c.GetValue(RowProperty) == row).Select(c => c.DesiredSize.Width).Sum();

            if (HorizontalAlignment == Windows.UI.Xaml.HorizontalAlignment.Right)
            {
                // Right alignment is not clamped, so a row wider than the panel gets a negative
                // offset.
                return finalSize.Width - rowSize;
            }

            // Centered example: panel width 300 and row width 200 give an offset of 50. The value
            // is clamped at 0 for over-wide rows.
            return Math.Max(0, (finalSize.Width - rowSize) / 2);
        }
    }
}
