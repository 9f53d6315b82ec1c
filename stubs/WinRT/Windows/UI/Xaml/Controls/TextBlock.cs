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
	/// <summary>Shows text: Text, or Inlines (setting Text replaces the inlines with one Run). Its size is estimated from the characters and the font size.</summary>
	[ContentProperty(Name = "Inlines")]
	public sealed class TextBlock : FrameworkElement
	{
		private bool _settingInlines;

		public TextBlock()
		{
			Inlines = new InlineCollection(this);
		}

		public static DependencyProperty TextProperty { get; } = DependencyProperty.Register("Text", typeof(string), typeof(TextBlock), new PropertyMetadata(string.Empty, OnTextChanged));
		public static DependencyProperty FontSizeProperty { get; } = DependencyProperty.Register("FontSize", typeof(double), typeof(TextBlock), new PropertyMetadata(15.0, OnLayoutChanged));
		public static DependencyProperty FontFamilyProperty { get; } = DependencyProperty.Register("FontFamily", typeof(FontFamily), typeof(TextBlock), new PropertyMetadata(null));
		public static DependencyProperty FontWeightProperty { get; } = DependencyProperty.Register("FontWeight", typeof(FontWeight), typeof(TextBlock), new PropertyMetadata(new FontWeight { Weight = 400 }));
		public static DependencyProperty ForegroundProperty { get; } = DependencyProperty.Register("Foreground", typeof(Brush), typeof(TextBlock), new PropertyMetadata(null));
		public static DependencyProperty TextWrappingProperty { get; } = DependencyProperty.Register("TextWrapping", typeof(TextWrapping), typeof(TextBlock), new PropertyMetadata(TextWrapping.NoWrap, OnLayoutChanged));
		public static DependencyProperty TextTrimmingProperty { get; } = DependencyProperty.Register("TextTrimming", typeof(TextTrimming), typeof(TextBlock), new PropertyMetadata(TextTrimming.None));
		public static DependencyProperty TextAlignmentProperty { get; } = DependencyProperty.Register("TextAlignment", typeof(TextAlignment), typeof(TextBlock), new PropertyMetadata(TextAlignment.Left));
		public static DependencyProperty LineHeightProperty { get; } = DependencyProperty.Register("LineHeight", typeof(double), typeof(TextBlock), new PropertyMetadata(0.0, OnLayoutChanged));
		public static DependencyProperty LineStackingStrategyProperty { get; } = DependencyProperty.Register("LineStackingStrategy", typeof(LineStackingStrategy), typeof(TextBlock), new PropertyMetadata(LineStackingStrategy.MaxHeight));
		public static DependencyProperty MaxLinesProperty { get; } = DependencyProperty.Register("MaxLines", typeof(int), typeof(TextBlock), new PropertyMetadata(0, OnLayoutChanged));
		public static DependencyProperty IsTextSelectionEnabledProperty { get; } = DependencyProperty.Register("IsTextSelectionEnabled", typeof(bool), typeof(TextBlock), new PropertyMetadata(false));
		public static DependencyProperty PaddingProperty { get; } = DependencyProperty.Register("Padding", typeof(Thickness), typeof(TextBlock), new PropertyMetadata(new Thickness(), OnLayoutChanged));

		public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value ?? string.Empty); }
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
		public bool IsTextSelectionEnabled { get => (bool)GetValue(IsTextSelectionEnabledProperty); set => SetValue(IsTextSelectionEnabledProperty, value); }
		public Thickness Padding { get => (Thickness)GetValue(PaddingProperty); set => SetValue(PaddingProperty, value); }

		public InlineCollection Inlines { get; }

		internal override IEnumerable<UIElement> GetChildElements() => TextLayout.UIChildren(this);

		/// <summary>
		/// Width and height come from character counts times FontSize and fixed factors in
		/// TextLayout, not from glyph metrics. The Windows Runtime TextBlock measures the shaped
		/// text with the real font, so sizes measured here differ from it.
		/// </summary>
		protected override Size MeasureOverride(Size availableSize)
		{
			var padding = Padding;
			var chars = TextLayout.Characters(this);
			var width = TextWrapping == TextWrapping.NoWrap ? double.PositiveInfinity : Math.Max(0, availableSize.Width - padding.Left - padding.Right);
			var lines = TextLayout.Lines(chars, width, FontSize);
			var count = chars.Count == 0 ? 0 : lines.Count;
			if (MaxLines > 0) count = Math.Min(count, MaxLines);
			var longest = 0;
			for (var i = 0; i < lines.Count; i++)
			{
				var end = i + 1 < lines.Count ? lines[i + 1] : chars.Count;
				longest = Math.Max(longest, end - lines[i]);
			}
			var lineHeight = LineHeight > 0 ? LineHeight : FontSize * TextLayout.LineHeight;
			foreach (var child in GetChildElements()) child.Measure(availableSize);
			return new Size(longest * FontSize * TextLayout.CharWidth + padding.Left + padding.Right, count * lineHeight + padding.Top + padding.Bottom);
		}

		private static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var block = (TextBlock)d;
			if (block._settingInlines) return;
			block._settingInlines = true;
			try
			{
				block.Inlines.Clear();
				var text = (string)e.NewValue;
				if (!string.IsNullOrEmpty(text)) block.Inlines.Add(new Run { Text = text });
			}
			finally
			{
				block._settingInlines = false;
			}
			Window.ScheduleLayout(block);
		}

		private static void OnLayoutChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) => Window.ScheduleLayout((UIElement)d);
	}
}
