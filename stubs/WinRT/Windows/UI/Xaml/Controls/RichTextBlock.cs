// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.Foundation;
using Windows.UI.Text;
using Windows.UI.Xaml.Documents;
using Windows.UI.Xaml.Markup;
using Windows.UI.Xaml.Media;

namespace Windows.UI.Xaml.Controls
{
	/// <summary>
	/// Shows paragraphs of rich text. The lines (of an estimated character size) that do not fit the height
	/// it is given continue in OverflowContentTarget; positions and selection are counted over the text.
	/// </summary>
	[ContentProperty(Name = "Blocks")]
	public sealed class RichTextBlock : FrameworkElement
	{
		public RichTextBlock()
		{
			Blocks = new BlockCollection(this);
		}

		public static DependencyProperty FontSizeProperty { get; } = DependencyProperty.Register("FontSize", typeof(double), typeof(RichTextBlock), new PropertyMetadata(15.0, OnLayoutChanged));
		public static DependencyProperty FontFamilyProperty { get; } = DependencyProperty.Register("FontFamily", typeof(FontFamily), typeof(RichTextBlock), new PropertyMetadata(null));
		public static DependencyProperty FontWeightProperty { get; } = DependencyProperty.Register("FontWeight", typeof(FontWeight), typeof(RichTextBlock), new PropertyMetadata(new FontWeight { Weight = 400 }));
		public static DependencyProperty ForegroundProperty { get; } = DependencyProperty.Register("Foreground", typeof(Brush), typeof(RichTextBlock), new PropertyMetadata(null));
		public static DependencyProperty TextWrappingProperty { get; } = DependencyProperty.Register("TextWrapping", typeof(TextWrapping), typeof(RichTextBlock), new PropertyMetadata(TextWrapping.Wrap, OnLayoutChanged));
		public static DependencyProperty TextTrimmingProperty { get; } = DependencyProperty.Register("TextTrimming", typeof(TextTrimming), typeof(RichTextBlock), new PropertyMetadata(TextTrimming.None));
		public static DependencyProperty TextAlignmentProperty { get; } = DependencyProperty.Register("TextAlignment", typeof(TextAlignment), typeof(RichTextBlock), new PropertyMetadata(TextAlignment.Left));
		public static DependencyProperty LineHeightProperty { get; } = DependencyProperty.Register("LineHeight", typeof(double), typeof(RichTextBlock), new PropertyMetadata(0.0, OnLayoutChanged));
		public static DependencyProperty LineStackingStrategyProperty { get; } = DependencyProperty.Register("LineStackingStrategy", typeof(LineStackingStrategy), typeof(RichTextBlock), new PropertyMetadata(LineStackingStrategy.MaxHeight));
		public static DependencyProperty MaxLinesProperty { get; } = DependencyProperty.Register("MaxLines", typeof(int), typeof(RichTextBlock), new PropertyMetadata(0, OnLayoutChanged));
		public static DependencyProperty TextIndentProperty { get; } = DependencyProperty.Register("TextIndent", typeof(double), typeof(RichTextBlock), new PropertyMetadata(0.0));
		public static DependencyProperty IsTextSelectionEnabledProperty { get; } = DependencyProperty.Register("IsTextSelectionEnabled", typeof(bool), typeof(RichTextBlock), new PropertyMetadata(true));
		public static DependencyProperty PaddingProperty { get; } = DependencyProperty.Register("Padding", typeof(Thickness), typeof(RichTextBlock), new PropertyMetadata(new Thickness(), OnLayoutChanged));
		public static DependencyProperty OverflowContentTargetProperty { get; } = DependencyProperty.Register("OverflowContentTarget", typeof(RichTextBlockOverflow), typeof(RichTextBlock), new PropertyMetadata(null, OnOverflowContentTargetChanged));
		public static DependencyProperty HasOverflowContentProperty { get; } = DependencyProperty.Register("HasOverflowContent", typeof(bool), typeof(RichTextBlock), new PropertyMetadata(false));

		public double FontSize { get => (double)GetValue(FontSizeProperty); set => SetValue(FontSizeProperty, value); }
		public FontFamily FontFamily { get => (FontFamily)GetValue(FontFamilyProperty); set => SetValue(FontFamilyProperty, value); }
		public FontWeight FontWeight { get => (FontWeight)GetValue(FontWeightProperty); set => SetValue(FontWeightProperty, value); }
		public Brush Foreground { get => (Brush)GetValue(ForegroundProperty); set => SetValue(ForegroundProperty, value); }
		public TextWrapping TextWrapping { get => (TextWrapping)GetValue(TextWrappingProperty); set => SetValue(TextWrappingProperty, value); }
		public TextTrimming TextTrimming { get => (TextTrimming)GetValue(TextTrimmingProperty); set => SetValue(TextTrimmingProperty, value); }
		public TextAlignment TextAlignment { get => (TextAlignment)GetValue(TextAlignmentProperty); set => SetValue(TextAlignmentProperty, value); }
		public double LineHeight { get => (double)GetValue(LineHeightProperty); set => SetValue(LineHeightProperty, value); }
		public LineStackingStrategy LineStackingStrategy { get => (LineStackingStrategy)GetValue(LineStackingStrategyProperty); set => SetValue(LineStackingStrategyProperty, value); }
		public int MaxLines { get => (int)GetValue(MaxLinesProperty); set => SetValue(MaxLinesProperty, value); }
		public double TextIndent { get => (double)GetValue(TextIndentProperty); set => SetValue(TextIndentProperty, value); }
		public bool IsTextSelectionEnabled { get => (bool)GetValue(IsTextSelectionEnabledProperty); set => SetValue(IsTextSelectionEnabledProperty, value); }
		public Thickness Padding { get => (Thickness)GetValue(PaddingProperty); set => SetValue(PaddingProperty, value); }
		public RichTextBlockOverflow OverflowContentTarget { get => (RichTextBlockOverflow)GetValue(OverflowContentTargetProperty); set => SetValue(OverflowContentTargetProperty, value); }
		public bool HasOverflowContent => (bool)GetValue(HasOverflowContentProperty);

		public BlockCollection Blocks { get; }

		public TextPointer ContentStart => new TextPointer(this, 0, LogicalDirection.Backward);

		public TextPointer SelectionStart { get; private set; }

		public TextPointer SelectionEnd { get; private set; }

		public event RoutedEventHandler SelectionChanged;

		/// <summary>
		/// This stub never raises ContextMenuOpening, whereas the platform raises it when a context
		/// menu is requested over the text.
		/// </summary>
		public event ContextMenuOpeningEventHandler ContextMenuOpening;

		/// <summary>The line this block starts at (0) and how many of its lines were shown by the last measure.</summary>
		internal int LinesShown { get; private set; }

		internal List<int> LastLines { get; private set; } = new List<int>();

		internal List<KeyValuePair<char, int>> LastChars { get; private set; } = new List<KeyValuePair<char, int>>();

		internal double LineHeightInUse => LineHeight > 0 ? LineHeight : FontSize * TextLayout.LineHeight;

		public void Select(TextPointer start, TextPointer end)
		{
			if (start == null || end == null) throw new ArgumentNullException(start == null ? nameof(start) : nameof(end));
			SelectionStart = start.Offset <= end.Offset ? start : end;
			SelectionEnd = start.Offset <= end.Offset ? end : start;
			SelectionChanged?.Invoke(this, new RoutedEventArgs { OriginalSource = this });
		}

		/// <summary>The position of the character shown at <paramref name="point"/> (in this element's coordinates).</summary>
		public TextPointer GetPositionFromPoint(Point point) => PositionAt(this, 0, point);

		internal override IEnumerable<UIElement> GetChildElements() => TextLayout.UIChildren(this);

		/// <summary>
		/// This stub sizes text by counting characters: the width is the longest shown line times
		/// FontSize times the fixed TextLayout.CharWidth, and the height is the shown lines times
		/// LineHeightInUse, unlike the platform, which measures the glyphs of the actual font.
		/// </summary>
		protected override Size MeasureOverride(Size availableSize)
		{
			var padding = Padding;
			var width = TextWrapping == TextWrapping.NoWrap ? double.PositiveInfinity : Math.Max(0, availableSize.Width - padding.Left - padding.Right);
			LastChars = TextLayout.Characters(this);
			LastLines = TextLayout.Lines(LastChars, width, FontSize);
			var total = LastChars.Count == 0 ? 0 : LastLines.Count;
			var shown = Fit(total, availableSize.Height - padding.Top - padding.Bottom, LineHeightInUse, MaxLines);
			LinesShown = shown;
			SetValue(HasOverflowContentProperty, shown < total);
			foreach (var child in GetChildElements()) child.Measure(availableSize);
			var longest = Longest(LastLines, LastChars.Count, 0, shown);
			return new Size(longest * FontSize * TextLayout.CharWidth + padding.Left + padding.Right, shown * LineHeightInUse + padding.Top + padding.Bottom);
		}

		internal static int Fit(int total, double height, double lineHeight, int maxLines)
		{
			var fit = double.IsInfinity(height) || lineHeight <= 0 ? total : Math.Max(0, (int)Math.Floor(height / lineHeight));
			if (maxLines > 0) fit = Math.Min(fit, maxLines);
			return Math.Min(total, fit);
		}

		internal static int Longest(List<int> lines, int charCount, int first, int count)
		{
			var longest = 0;
			for (var i = first; i < Math.Min(lines.Count, first + count); i++)
			{
				var end = i + 1 < lines.Count ? lines[i + 1] : charCount;
				longest = Math.Max(longest, end - lines[i]);
			}
			return longest;
		}

		/// <summary>The position under <paramref name="point"/> in the lines starting at <paramref name="firstLine"/>.</summary>
		internal TextPointer PositionAt(FrameworkElement shownIn, int firstLine, Point point)
		{
			var chars = LastChars.Count > 0 ? LastChars : TextLayout.Characters(this);
			var lines = LastLines.Count > 0 ? LastLines : TextLayout.Lines(chars, shownIn.ActualWidth, FontSize);
			if (chars.Count == 0) return ContentStart;
			var line = Math.Max(0, Math.Min(lines.Count - 1, firstLine + (int)Math.Floor(Math.Max(0, point.Y) / LineHeightInUse)));
			// Hit testing here treats every character as FontSize * CharWidth wide and every line
			// as LineHeightInUse tall, unlike the platform, which hit-tests the laid-out glyphs.
			var column = (int)Math.Floor(Math.Max(0, point.X) / (FontSize * TextLayout.CharWidth));
			var end = line + 1 < lines.Count ? lines[line + 1] : chars.Count;
			var index = Math.Min(lines[line] + column, Math.Max(lines[line], end - 1));
			index = Math.Max(0, Math.Min(chars.Count - 1, index));
			return TextLayout.PointerAt(this, chars[index].Value, LogicalDirection.Forward);
		}

		private static void OnOverflowContentTargetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			if (e.OldValue is RichTextBlockOverflow old) old.ContentSourceCore = null;
			if (e.NewValue is RichTextBlockOverflow target) target.ContentSourceCore = (RichTextBlock)d;
		}

		private static void OnLayoutChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) => Window.ScheduleLayout((UIElement)d);
	}
}
