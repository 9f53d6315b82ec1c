// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using Windows.UI.Xaml.Markup;

namespace Windows.UI.Xaml.Documents
{
	[ContentProperty(Name = "Inlines")]
	public sealed class Paragraph : Block
	{
		public Paragraph()
		{
			Inlines = new InlineCollection(this);
		}

		public static DependencyProperty TextIndentProperty { get; } = DependencyProperty.Register("TextIndent", typeof(double), typeof(Paragraph), new PropertyMetadata(0.0));

		public double TextIndent { get => (double)GetValue(TextIndentProperty); set => SetValue(TextIndentProperty, value); }

		public InlineCollection Inlines { get; }

		internal override IEnumerable<TextElement> GetChildren() => Inlines;
	}
}
