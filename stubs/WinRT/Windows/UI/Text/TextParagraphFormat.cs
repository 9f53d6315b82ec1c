// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Text
{
	internal sealed class TextParagraphFormat : ITextParagraphFormat
	{
		public float SpaceAfter { get; set; }

		public float SpaceBefore { get; set; }

		public ITextParagraphFormat GetClone() => new TextParagraphFormat { SpaceAfter = SpaceAfter, SpaceBefore = SpaceBefore };
	}
}
