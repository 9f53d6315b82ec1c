// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using Windows.UI.Xaml.Markup;

namespace Windows.UI.Xaml.Documents
{
	[ContentProperty(Name = "Inlines")]
	public class Span : Inline
	{
		public Span()
		{
			Inlines = new InlineCollection(this);
		}

		public InlineCollection Inlines { get; }

		internal override IEnumerable<TextElement> GetChildren() => Inlines;
	}
}
