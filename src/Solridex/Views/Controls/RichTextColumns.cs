/*
 * Flows the content of one RichTextBlock across a horizontal row of overflow columns, each
 * ControlWidth wide, so it can be read page by page. MeasureOverride builds the children lazily:
 * the rich text block comes first, then columns made from ColumnTemplate. The block's overflow
 * goes into the first column. In column mode each column's overflow is chained to the next until
 * no content is left or the available width is filled. Changing RichTextContent or ColumnTemplate
 * clears the children, so the next measure rebuilds them. Measure also sets PagesInItem and
 * PageScrollingDelta, which MoveToNextPage and MoveToPreviousPage use to step ReadingPosition
 * within 0..1.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using ApplicationFramework.Behaviors;
using ApplicationFramework.Extensions;
using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Markup;
using velneNex.Umbrella.Extensions;

namespace Solridex.Views.Controls
{
    /// <summary>
    /// Lets a RichTextBlock written as the XAML child of this panel be assigned to RichTextContent.
    /// </summary>
    [ContentProperty(Name = "RichTextContent")]
    public sealed class RichTextColumns : Panel, IScrollSnapPointsInfo
    {
        /// <summary>
        /// A new value goes through ResetOverflowLayout, which throws away the existing block and
        /// columns so the next measure links the new content.
        /// </summary>
        public static readonly DependencyProperty RichTextContentProperty =
            DependencyProperty.Register("RichTextContent", typeof(RichTextBlock), typeof(RichTextColumns), new PropertyMetadata(null, ResetOverflowLayout));

        public static readonly DependencyProperty ColumnTemplateProperty =
            DependencyProperty.Register("ColumnTemplate", typeof(DataTemplate), typeof(RichTextColumns), new PropertyMetadata(null, ResetOverflowLayout));

        public static readonly DependencyProperty ScreenHeightProperty =
            DependencyProperty.Register("ControlHeight", typeof(double), typeof(RichTextColumns), new PropertyMetadata(0d));

        /// <summary>
        /// Used as the measure and arrange width of every column, as the per-page width, and as the
        /// snap-point interval.
        /// </summary>
        public static readonly DependencyProperty ScreenWidthProperty =
            DependencyProperty.Register("ControlWidth", typeof(double), typeof(RichTextColumns), new PropertyMetadata(0d));

        /// <summary>
        /// Holds the fraction of ReadingPosition that one page step covers; MeasureOverride
        /// overwrites it on every pass in which content is present.
        /// </summary>
        public static readonly DependencyProperty PageScrollingDeltaProperty =
            DependencyProperty.Register("PageScrollingDelta", typeof(double), typeof(RichTextColumns), new PropertyMetadata(ScrollingModeStepDelta));

        public static readonly DependencyProperty ReadingPositionProperty =
            DependencyProperty.Register("ReadingPosition", typeof(double), typeof(RichTextColumns), new PropertyMetadata(0d));

        public static readonly DependencyProperty HasColumnsProperty =
            DependencyProperty.Register("HasColumns", typeof(bool), typeof(RichTextColumns), new PropertyMetadata(false, OnHasColumnsChanged));

        /// <summary>
        /// -1 stands for "not paged"; the single-column branch of MeasureOverride sets it back to
        /// -1.
        /// </summary>
        public static readonly DependencyProperty PagesInItemProperty =
            DependencyProperty.Register("PagesInItem", typeof(int), typeof(RichTextColumns), new PropertyMetadata(-1));

        /// <summary>
        /// Each change pushes per-column remaining-page counts through UpdatePageCountForColumns.
        /// </summary>
        public static readonly DependencyProperty PagesRemainingProperty =
            DependencyProperty.Register("PagesRemaining", typeof(int), typeof(RichTextColumns), new PropertyMetadata(-1, OnPagesRemainingChanged));

        /// <summary>
        /// This is the step used when there are no columns, so 100 steps cover the full 0..1
        /// reading range.
        /// </summary>
        private const double ScrollingModeStepDelta = 0.01;

        public RichTextColumns()
        {
            HorizontalAlignment = HorizontalAlignment.Left;
        }

        public RichTextBlock RichTextContent
        {
            get { return (RichTextBlock)GetValue(RichTextContentProperty); }
            set { SetValue(RichTextContentProperty, value); }
        }

        public DataTemplate ColumnTemplate
        {
            get { return (DataTemplate)GetValue(ColumnTemplateProperty); }
            set { SetValue(ColumnTemplateProperty, value); }
        }

        public double ControlHeight
        {
            get { return (double)GetValue(ScreenHeightProperty); }
            set { SetValue(ScreenHeightProperty, value); }
        }

        public double ControlWidth
        {
            get { return (double)GetValue(ScreenWidthProperty); }
            set { SetValue(ScreenWidthProperty, value); }
        }

        public double PageScrollingDelta
        {
            get { return (double)GetValue(PageScrollingDeltaProperty); }
            set { SetValue(PageScrollingDeltaProperty, value); }
        }

        public double ReadingPosition
        {
            get { return (double)GetValue(ReadingPositionProperty); }
            set { SetValue(ReadingPositionProperty, value); }
        }

        public bool HasColumns
        {
            get { return (bool)GetValue(HasColumnsProperty); }
            set { SetValue(HasColumnsProperty, value); }
        }

        /// <summary>
        /// With no children there is nothing laid out to redo, because the next measure builds the
        /// children anyway.
        /// </summary>
        private static void OnHasColumnsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var self = (RichTextColumns)d;
            if (self != null && self.Children.Any())
            {
                self.InvalidateMeasure();
            }
        }

        public int PagesInItem
        {
            get { return (int)GetValue(PagesInItemProperty); }
            set { SetValue(PagesInItemProperty, value); }
        }

        public int PagesRemaining
        {
            get { return (int)GetValue(PagesRemainingProperty); }
            set { SetValue(PagesRemainingProperty, value); }
        }

        private static void OnPagesRemainingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as RichTextColumns).Maybe(self => self.UpdatePageCountForColumns((int)e.NewValue));
        }

        public bool AreHorizontalSnapPointsRegular
        {
            get
            {
                return true;
            }
        }

        public bool AreVerticalSnapPointsRegular
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Clearing removes the RichTextBlock as well as the columns, so the Children.Empty() check
        /// in MeasureOverride re-adds the current content and makes a new first column from the
        /// current template.
        /// </summary>
        private static void ResetOverflowLayout(
            DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            var self = d as RichTextColumns;
            if (self != null)
            {
                self.Children.Clear();
                self.InvalidateMeasure();
            }
        }

        public event EventHandler<object> HorizontalSnapPointsChanged;

        public event EventHandler<object> VerticalSnapPointsChanged;

        /// <summary>
        /// Filters out the RichTextBlock child, which measure places before the columns.
        /// </summary>
        private IEnumerable<OverflowColumn> Columns
        {
            get
            {
                return Children.OfType<OverflowColumn>();
            }
        }

        [SuppressMessage("velnenex.Usage", "NV2005", Justification = "Imported control")]
        protected override Size MeasureOverride(Size availableSize)
        {
            // With no content the panel takes no space and its children are left untouched.
            if (this.RichTextContent == null)
            {
                return new Size(0, 0);
            }
            OverflowColumn firstColumn;
            // The block is added before its first column, so Columns.First() on later passes
            // returns that same first column.
            if (this.Children.Empty())
            {
                firstColumn = (OverflowColumn)ColumnTemplate.LoadContent();
                this.Children.Add(this.RichTextContent);
                this.Children.Add(firstColumn);
            }
            else
            {
                firstColumn = this.Columns.First();
            }

            // Apply the column template, so the firstColumn.Overflow is available.
            firstColumn.ApplyTemplate();

            // Sends whatever the block cannot show into the first column.
            this.RichTextContent.OverflowContentTarget = firstColumn.Overflow;

            // With zero height available, the block shows none of its text itself, and the content
            // that does not fit moves into the overflow chain.
            this.RichTextContent.Measure(new Size(this.ControlWidth, 0));
            firstColumn.Measure(new Size(this.ControlWidth, availableSize.Height));

            double maxWidth = firstColumn.DesiredSize.Width;
            double maxHeight = firstColumn.DesiredSize.Height;

            if (this.HasColumns)
            {
                // maxWidth starts at the first column's width and maxHeight at its height;
                // UpdateColumns grows both.
                var columns = UpdateColumns(maxWidth, ref maxHeight, availableSize);

                this.PagesInItem = columns.Length;
                // Example: with 5 columns the delta is 1/4 = 0.25, so four steps take
                // ReadingPosition from 0 to 1; with 0 or 1 column the delta is 1.
                this.PageScrollingDelta = columns.Length > 1 ? 1d / (columns.Length - 1) : 1d;
                return new Size(columns.Length * this.ControlWidth, maxHeight);
            }
            else
            {
                // The extra columns stay as children, but each one's outgoing overflow target is
                // cleared.
                foreach (var additionalColumn in Columns.Skip(1).ToArray())
                {
                    this.SetOverflowTarget(additionalColumn, null);
                }

                // Given the presence of the additional columns, it is possible that
                // the first one has had its height changed by them, so measure yet
                // again.
                firstColumn.Measure(new Size(this.ControlWidth, availableSize.Height));
                // These three settings together mark the item as not paged and switch page
                // stepping back to the fine scrolling step.
                firstColumn.HasPages = false;
                this.PagesInItem = -1;
                this.PageScrollingDelta = ScrollingModeStepDelta;
                return firstColumn.DesiredSize;
            }
        }

        /// <summary>
        /// Example: with pagesRemaining 3, the columns at indexes 0, 1 and 2 get 2, 1 and 0, and
        /// every later column gets -1; a value of 0 or below gives -1 to all of them.
        /// </summary>
        private void UpdatePageCountForColumns(int pagesRemaining)
        {
            this.Children.OfType<OverflowColumn>().ForEach(
                (columnIndex, column) =>
                    {
                        column.RemainingPagesCount = pagesRemaining > columnIndex ? pagesRemaining - columnIndex - 1 : -1;
                    });
        }

        /// <summary>
        /// Removes every column after the first, then rebuilds the chain from index 0, so each
        /// measure in column mode makes columns 1 and up again from the template. The loop links
        /// the previous column's overflow to the current column before measuring it, which is how
        /// text moves on to the current column. The loop stops when a column holds all remaining
        /// content, when the accumulated width reaches the available width, or when no template is
        /// set. If the available width is infinite, only running out of overflow content ends the
        /// loop.
        /// </summary>
        private OverflowColumn[] UpdateColumns(double maxWidth, ref double maxHeight, Size availableSize)
        {
            this.ClearExtraColumns();
            var columns = this.Columns.ToList();

            bool extraColumns = true;
            int columnIndex = 0;
            while (extraColumns && maxWidth < availableSize.Width && this.ColumnTemplate != null)
            {
                var column = this.GetOrAddColumn(columnIndex, columns);
                // At index 0 this gives null, and it is not used in that branch.
                var prev = columns.ElementAtOrDefault(columnIndex - 1);

                if (columnIndex == 0)
                {
                    // Clears any link out of column 0 that a previous pass left behind; column 0
                    // is still fed by the RichTextBlock itself.
                    this.SetOverflowTarget(column, null);
                }
                else
                {
                    this.SetOverflowTarget(prev, column.Overflow);
                }

                // Now that the target has been attached, we can measure the column.
                column.Measure(new Size(this.ControlWidth, availableSize.Height));

                maxWidth += column.DesiredSize.Width;
                maxHeight = Math.Max(maxHeight, column.DesiredSize.Height);

                // When this is false, this column holds the last of the text and no further column
                // is needed.
                extraColumns = column.Overflow.HasOverflowContent;
                columnIndex++;
            }

            return columns.ToArray();
        }

        private void ClearExtraColumns()
        {
            foreach (var c in Columns.Skip(1).ToArray())
            {
                this.Children.Remove(c);
            }
        }

        /// <summary>
        /// Does nothing if the source is null or its template has not yet produced an Overflow
        /// element.
        /// </summary>
        private void SetOverflowTarget(OverflowColumn overflowSource, RichTextBlockOverflow target)
        {
            if (overflowSource?.Overflow != null)
            {
                overflowSource.Overflow.OverflowContentTarget = target;
            }
        }

        /// <summary>
        /// New columns are added to both the working list and Children, so a column's position in
        /// the list matches its index in the chain.
        /// </summary>
        private OverflowColumn GetOrAddColumn(int columnIndex, List<OverflowColumn> columns)
        {
            var column = columns.ElementAtOrDefault(columnIndex);
            if (column == null)
            {
                column = (OverflowColumn)this.ColumnTemplate.LoadContent();
                columns.Add(column);
                this.Children.Add(column);
            }

            // Apply the column template
            column.ApplyTemplate();
            column.HasPages = this.HasColumns;
            // Uses the same formula as UpdatePageCountForColumns, so a freshly created column gets
            // the right count without waiting for a PagesRemaining change.
            column.RemainingPagesCount = this.PagesRemaining > columnIndex ? this.PagesRemaining - columnIndex - 1 : -1;

            return column;
        }

        /// <summary>
        /// The block is arranged at zero height, and its visible text lives in the columns. In
        /// column mode the columns are placed side by side; for example, with ControlWidth 400 the
        /// third column starts at x = 800.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            var columns = Columns.ToArray();

            var firstRtbOrDefault = this.Children.OfType<RichTextBlock>().FirstOrDefault();
            firstRtbOrDefault?.Arrange(new Rect(0, 0, this.ControlWidth, 0));

            if (this.HasColumns)
            {
                double x = 0;
                double maxHeight = 0;

                foreach (var c in columns)
                {
                    c.Arrange(new Rect(x, 0, this.ControlWidth, finalSize.Height));
                    x += this.ControlWidth;
                    maxHeight = Math.Max(maxHeight, c.DesiredSize.Height);
                }

                return new Size(columns.Length * this.ControlWidth, finalSize.Height);
            }
            else
            {
                // Only the first column is arranged here, so any extra columns left as children
                // get no arrange space.
                var firstOrDefault = columns.FirstOrDefault();
                firstOrDefault?.Arrange(new Rect(0, 0, this.ControlWidth, finalSize.Height));

                return new Size(this.ControlWidth, finalSize.Height);
            }
        }

        /// <summary>
        /// Returns an empty list because both orientations report regular snap points.
        /// </summary>
        public IReadOnlyList<float> GetIrregularSnapPoints(Orientation orientation, SnapPointsAlignment alignment)
        {
            return new List<float>();
        }

        /// <summary>
        /// Snap points start at offset 0 and repeat every ControlWidth. An infinite width is mapped
        /// to the float maximum or minimum value.
        /// </summary>
        public float GetRegularSnapPoints(Orientation orientation, SnapPointsAlignment alignment, out float offset)
        {
            offset = 0.0f;

            var snapValue = (float)this.ControlWidth;

            if (float.IsPositiveInfinity(snapValue))
            {
                return float.MaxValue;
            }
            else if (float.IsNegativeInfinity(snapValue))
            {
                return float.MinValue;
            }

            return snapValue;
        }

        /// <summary>
        /// Clamped at 1; for example, at 0.9 with a delta of 0.25 the position becomes 1, not 1.15.
        /// The new value is then pushed out through the binding on ReadingPositionProperty.
        /// </summary>
        public void MoveToNextPage()
        {
            var newPosition = Math.Min(ReadingPosition + PageScrollingDelta, 1);
            ReadingPosition = newPosition;
            this.ManuallyUpdateExplicitSourceBinding(ReadingPositionProperty);
        }

        public void MoveToPreviousPage()
        {
            // Clamped at 0; for example, at 0.1 with a delta of 0.25 the position becomes 0.
            var newPosition = Math.Max(ReadingPosition - PageScrollingDelta, 0);
            ReadingPosition = newPosition;
            this.ManuallyUpdateExplicitSourceBinding(ReadingPositionProperty);
        }
    }
}
