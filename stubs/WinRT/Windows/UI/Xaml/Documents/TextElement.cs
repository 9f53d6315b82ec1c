// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using Windows.UI.Text;
using Windows.UI.Xaml.Media;

namespace Windows.UI.Xaml.Documents
{
	/// <summary>An element of rich text (paragraph, run, span…); its start and end positions are counted over the whole text it belongs to.</summary>
	public class TextElement : DependencyObject
	{
		internal TextElement()
		{
		}

		public static DependencyProperty ForegroundProperty { get; } = DependencyProperty.Register("Foreground", typeof(Brush), typeof(TextElement), new PropertyMetadata(null));
		public static DependencyProperty FontSizeProperty { get; } = DependencyProperty.Register("FontSize", typeof(double), typeof(TextElement), new PropertyMetadata(15.0));
		public static DependencyProperty FontFamilyProperty { get; } = DependencyProperty.Register("FontFamily", typeof(FontFamily), typeof(TextElement), new PropertyMetadata(null));
		public static DependencyProperty FontWeightProperty { get; } = DependencyProperty.Register("FontWeight", typeof(FontWeight), typeof(TextElement), new PropertyMetadata(new FontWeight { Weight = 400 }));

		public Brush Foreground { get => (Brush)GetValue(ForegroundProperty); set => SetValue(ForegroundProperty, value); }
		public double FontSize { get => (double)GetValue(FontSizeProperty); set => SetValue(FontSizeProperty, value); }
		public FontFamily FontFamily { get => (FontFamily)GetValue(FontFamilyProperty); set => SetValue(FontFamilyProperty, value); }
		public FontWeight FontWeight { get => (FontWeight)GetValue(FontWeightProperty); set => SetValue(FontWeightProperty, value); }

		public string Name { get; set; }

		/// <summary>The element or text control this element is inside.</summary>
		internal DependencyObject Owner { get; set; }

		public TextPointer ElementStart => TextLayout.Pointer(this, p => p.ElementStart, Owner);

		public TextPointer ContentStart => TextLayout.Pointer(this, p => p.ContentStart, this);

		public TextPointer ContentEnd => TextLayout.Pointer(this, p => p.ContentEnd, this);

		public TextPointer ElementEnd => TextLayout.Pointer(this, p => p.ElementEnd, Owner);

		/// <summary>The elements directly inside this one.</summary>
		internal virtual IEnumerable<TextElement> GetChildren()
		{
			yield break;
		}

		/// <summary>The characters this element holds itself (Run: its text).</summary>
		internal virtual string OwnText => string.Empty;

		public DependencyObject FindName(string name)
		{
			if (Name == name) return this;
			foreach (var child in GetChildren())
			{
				var found = child.FindName(name);
				if (found != null) return found;
			}
			return null;
		}
	}
}
