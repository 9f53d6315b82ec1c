// Part of the stand-in for the Windows Runtime.
using System;
using System.Linq;
using Windows.Foundation;
using Windows.UI.Xaml.Documents;

namespace Windows.UI.Xaml.Controls
{
	/// <summary>Shows the lines of a RichTextBlock that did not fit in it (or in the overflow before this one).</summary>
	public sealed class RichTextBlockOverflow : FrameworkElement
	{
		private RichTextBlock _source;
		private RichTextBlockOverflow _previous;

		public RichTextBlockOverflow()
		{
		}

		public static DependencyProperty OverflowContentTargetProperty { get; } = DependencyProperty.Register("OverflowContentTarget", typeof(RichTextBlockOverflow), typeof(RichTextBlockOverflow), new PropertyMetadata(null, OnOverflowContentTargetChanged));
		public static DependencyProperty PaddingProperty { get; } = DependencyProperty.Register("Padding", typeof(Thickness), typeof(RichTextBlockOverflow), new PropertyMetadata(new Thickness()));
		public static DependencyProperty MaxLinesProperty { get; } = DependencyProperty.Register("MaxLines", typeof(int), typeof(RichTextBlockOverflow), new PropertyMetadata(0));
		public static DependencyProperty HasOverflowContentProperty { get; } = DependencyProperty.Register("HasOverflowContent", typeof(bool), typeof(RichTextBlockOverflow), new PropertyMetadata(false));

		public RichTextBlockOverflow OverflowContentTarget { get => (RichTextBlockOverflow)GetValue(OverflowContentTargetProperty); set => SetValue(OverflowContentTargetProperty, value); }
		public Thickness Padding { get => (Thickness)GetValue(PaddingProperty); set => SetValue(PaddingProperty, value); }
		public int MaxLines { get => (int)GetValue(MaxLinesProperty); set => SetValue(MaxLinesProperty, value); }
		public bool HasOverflowContent => (bool)GetValue(HasOverflowContentProperty);

		/// <summary>The rich text block whose text this overflow continues.</summary>
		public RichTextBlock ContentSource => _source ?? _previous?.ContentSource;

		internal RichTextBlock ContentSourceCore { set => _source = value; }

		/// <summary>The first line of the source's text shown here.</summary>
		internal int FirstLine => _previous != null ? _previous.FirstLine + _previous.LinesShown : (_source?.LinesShown ?? 0);

		internal int LinesShown { get; private set; }

		public TextPointer GetPositionFromPoint(Point point) => ContentSource?.PositionAt(this, FirstLine, point);

		protected override Size MeasureOverride(Size availableSize)
		{
			var source = ContentSource;
			if (source == null)
			{
				LinesShown = 0;
				SetValue(HasOverflowContentProperty, false);
				return new Size(0, 0);
			}
			var padding = Padding;
			// The remaining lines keep the breaks the source computed at its own width, so this
			// stub does not rewrap them to the overflow's width, unlike the platform, which lays
			// the continued text out at the overflow's width.
			var remaining = Math.Max(0, source.LastLines.Count - FirstLine);
			if (source.LastChars.Count == 0) remaining = 0;
			var shown = RichTextBlock.Fit(remaining, availableSize.Height - padding.Top - padding.Bottom, source.LineHeightInUse, MaxLines);
			LinesShown = shown;
			SetValue(HasOverflowContentProperty, shown < remaining);
			var longest = RichTextBlock.Longest(source.LastLines, source.LastChars.Count, FirstLine, shown);
			return new Size(longest * source.FontSize * TextLayout.CharWidth + padding.Left + padding.Right, shown * source.LineHeightInUse + padding.Top + padding.Bottom);
		}

		private static void OnOverflowContentTargetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			if (e.OldValue is RichTextBlockOverflow old) old._previous = null;
			if (e.NewValue is RichTextBlockOverflow target) target._previous = (RichTextBlockOverflow)d;
		}
	}
}
