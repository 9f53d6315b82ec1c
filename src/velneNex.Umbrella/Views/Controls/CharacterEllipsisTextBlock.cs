using velneNex.Umbrella.Extensions;
using System;
using System.Linq;
using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace velneNex.Umbrella.Views.Controls
{
    /// <summary>
    /// This control renders a textblock with hard-truncated content and an ellipsis that
    /// shows trailing text.  It can be useful, for instance, in cases where file names are
    /// long and extension context is important to the user when the string overflows.
    /// </summary>
    [TemplatePart(Name = TextBlockContentPartName, Type = typeof(TextBlock))]
    [TemplatePart(Name = TextBlockElipsisPartName, Type = typeof(TextBlock))]
    public class CharacterEllipsisTextBlock : Control
    {
        private const string TextBlockContentPartName = "PART_ContentTextBlock";
        private const string TextBlockElipsisPartName = "PART_ElipsisTextBlock";

        /// <summary>
        /// The Text dependency property.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register(
                "Text",
                typeof(string),
                typeof(CharacterEllipsisTextBlock),
                new PropertyMetadata((string)null, OnDisplayPropertyChanged));

        /// <summary>
        /// The line height of the content.
        /// </summary>
        public static readonly DependencyProperty LineHeightProperty =
            DependencyProperty.Register(
                "LineHeight",
                typeof(double),
                typeof(CharacterEllipsisTextBlock),
                new PropertyMetadata((double)0D, OnDisplayPropertyChanged));

        /// <summary>
        /// The LineStackingStrategy property.
        /// </summary>
        public static readonly DependencyProperty LineStackingStrategyProperty =
            DependencyProperty.Register(
                "LineStackingStrategy",
                typeof(LineStackingStrategy),
                typeof(CharacterEllipsisTextBlock),
                new PropertyMetadata(LineStackingStrategy.MaxHeight, OnDisplayPropertyChanged));

        /// <summary>
        /// The Trailing character count property.
        /// </summary>
        public static readonly DependencyProperty TrailingCharacterCountProperty =
            DependencyProperty.Register(
                "TrailingCharacterCount",
                typeof(int),
                typeof(CharacterEllipsisTextBlock),
                new PropertyMetadata((int)0, OnDisplayPropertyChanged));

        private TextBlock _content;
        private TextBlock _ellipsis;

        /// <summary>
        /// The constructor.
        /// </summary>
        public CharacterEllipsisTextBlock()
        {
            DefaultStyleKey = typeof(CharacterEllipsisTextBlock);
        }

        /// <summary>
        /// Gets or sets the Text.
        /// </summary>
        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                SetValue(TextProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the LineHeight.
        /// </summary>
        public double LineHeight
        {
            get
            {
                return (double)GetValue(LineHeightProperty);
            }
            set
            {
                SetValue(LineHeightProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the LineStackingStrategy.
        /// </summary>
        public LineStackingStrategy LineStackingStrategy
        {
            get
            {
                return (LineStackingStrategy)GetValue(LineStackingStrategyProperty);
            }
            set
            {
                SetValue(LineStackingStrategyProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the TrailingCharacterCount.
        /// </summary>
        public int TrailingCharacterCount
        {
            get
            {
                return (int)GetValue(TrailingCharacterCountProperty);
            }
            set
            {
                SetValue(TrailingCharacterCountProperty, value);
            }
        }

        /// <summary>
        /// Every display property routes here, so any change triggers a new measure pass and a new
        /// truncation.
        /// </summary>
        private static void OnDisplayPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as CharacterEllipsisTextBlock).Maybe(tb => tb.InvalidateMeasure());
        }

        /// <summary>
        /// Override this method to react to template initialization.
        /// </summary>
        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _content = GetTemplateChild(TextBlockContentPartName) as TextBlock;
            _ellipsis = GetTemplateChild(TextBlockElipsisPartName) as TextBlock;
        }

        /// <summary>
        /// Control's measure logic.
        /// </summary>
        /// <param name="constraint">The input constraint.</param>
        /// <returns>The size of this control given the constraint.</returns>
        protected override Size MeasureOverride(Size constraint)
        {
            base.MeasureOverride(constraint);
            // Measuring with infinite width gives the text's natural width instead of a width
            // already clipped to the constraint. The height constraint is kept.
            Size unboundSize = new Size(double.PositiveInfinity, constraint.Height);

            string text = Text ?? string.Empty;
            // The content must hold the full text before the first measurement, because
            // CheckTextOversized measures whatever is currently set.
            this._content.Text = text;
            Size textSize;
            if (CheckTextOversized(unboundSize, constraint.Width, out textSize))
            {
                Size ellipsisSize = OptimizeEllipsisContent(text, unboundSize, constraint);
                double availableWidthForContent = constraint.Width - ellipsisSize.Width;
                // Any positive remaining width, however small, goes on to the shortening search.
                // Zero or negative width clears the content.
                if (availableWidthForContent >= double.Epsilon)
                {
                    // Estimate how many characters fit by assuming each character has the same
                    // width. For example, 40 characters measuring 400 wide with 150 available
                    // gives floor(40 * 150 / 400) = 15. The estimate is then refined, starting
                    // with an increment of 15 - 40 = -25.
                    int length = (int)Math.Floor(text.Length * availableWidthForContent / textSize.Width);
                    // The second argument minus text.Length is negative, so the first step is
                    // treated as a shrink.
                    OptimizeShortenedContent(text, length, length - text.Length, unboundSize, availableWidthForContent);
                }
                else
                {
                    this._content.Text = string.Empty;
                }

                // When truncating, the control takes the whole constrained width.
                return new Size(constraint.Width, _content.DesiredSize.Height);
            }
            else
            {
                // Clears any ellipsis left over from an earlier truncated measure.
                this._ellipsis.Text = string.Empty;
                // This is the natural text size from the unclipped measurement.
                return textSize;
            }
        }

        /// <summary>
        /// Returns whether the content size is larger than the available width.  Community TK's
        /// CharacterEllipsisTextBlock had bugs when measuring larger string sizes.  This calculates
        /// the measure width using a non-clipping size and if size constraints applied.
        /// </summary>
        /// <param name="unboundSize">The size to calculate within.  This can use an infinite width to not clip.</param>
        /// <param name="availableWidth">The actual constrained available width.</param>
        /// <param name="textSize">If measure sizes exceed constraints, this is the actual calculated width.</param>
        /// <returns>Whether the size of the text content was too big.</returns>
        private bool CheckTextOversized(Size unboundSize, double availableWidth, out Size textSize)
        {
            // DesiredSize is only valid after Measure, so the two calls must stay in this order.
            this._content.Measure(unboundSize);
            textSize = this._content.DesiredSize;
            return textSize.Width > availableWidth;
        }

        /// <summary>
        /// When text content needs shortening, this method optimizes the size of the ellipsis
        /// part of the display.  If the ellipsis and trailing context overflow in the available
        /// size, the the trailing context is also shortened.
        /// </summary>
        /// <param name="text">The text displayed by this control.</param>
        /// <param name="unboundSize">The size to calculate within.  This can use an infinite width to not clip.</param>
        /// <param name="availableSize">The actual constrained available width.</param>
        /// <returns>The size taken by the ellipsis part of the control.</returns>
        private Size OptimizeEllipsisContent(string text, Size unboundSize, Size availableSize)
        {
            // Clamps the count to the range 0 to text.Length, so negative or overlong counts
            // cannot make Substring throw.
            int trailingCount = Math.Min(Math.Max(this.TrailingCharacterCount, 0), text.Length);
            string contextBlop = text.Substring(text.Length - trailingCount);
            this._ellipsis.Text = "…" + contextBlop;
            this._ellipsis.Measure(unboundSize);
            
            // The ellipsis and its trailing context are kept only when they fit within the
            // constrained width on their own.
            if (this._ellipsis.DesiredSize.Width <= availableSize.Width)
            {
                return this._ellipsis.DesiredSize;
            }
            
            // There's a pathological case left over at this point.  If TrailingCharacterCount is
            // such an extreme size that the content overflows, in this case we want to move into
            // 'swap mode' and just show ellipsis without context.
            this._ellipsis.Text = "…";
            // Returning the full available size leaves no width for content, so the caller empties
            // the content and only the ellipsis remains.
            return availableSize;
        }

        /// <summary>
        /// Recalculates the sizing to optimize the display of the entire content.
        /// </summary>
        /// <param name="text">The full text of the content.</param>
        /// <param name="length">The target length of the displayed text.</param>
        /// <param name="increment">Increment we should use to look for smaller strings.</param>
        /// <param name="unboundSize">The size to calculate within.  This can use an infinite width to not clip.</param>
        /// <param name="availableWidth">The actual constrained available width.</param>
        private void OptimizeShortenedContent(string text, int length, int increment, Size unboundSize, double availableWidth)
        {
            // Guards the Substring call. A length past the end restarts the search one character
            // below the full text, which is already known to overflow, and a negative length
            // shows nothing.
            if (length > text.Length)
            {
                this.OptimizeShortenedContent(text, text.Length - 1, -1, unboundSize, availableWidth);
                return;
            }
            else if (length < 0)
            {
                this._content.Text = string.Empty;
                return;
            }

            this._content.Text = text.Substring(0, length);
            Size textSize;
            bool isOversized = CheckTextOversized(unboundSize, availableWidth, out textSize);
            // Rescale using the measured width of the current prefix, so each pass corrects the
            // error of the equal-width assumption.
            int scaledLength = (int)Math.Floor(length * availableWidth / textSize.Width);
            // Shrinking steps are capped at one character, while growing steps may be larger. This
            // lets the search creep down to a fitting length after an overshoot instead of jumping
            // past it.
            int nextIncrement = Math.Max(scaledLength - length, -1);
            // Stop when the estimate no longer moves, when it would undo the previous step, or
            // when it would grow right after a one-character shrink. Any of these means further
            // steps would only repeat lengths already tried.
            if (nextIncrement == 0
                || increment == -1 * nextIncrement
                || (increment == -1 && nextIncrement > 0))
            {
                // The increment is already optimized, bail out
                if (isOversized)
                {
                    // If the last tried length still overflows, drop one character below the
                    // scaled estimate. The result is clamped to 0 and to the text length so
                    // Substring stays in range.
                    this._content.Text = text.Substring(0, Math.Min(Math.Max(scaledLength - 1, 0), text.Length));
                }
            }
            else
            {
                this.OptimizeShortenedContent(text, scaledLength, nextIncrement, unboundSize, availableWidth);
            }
        }
    }
}
