// Part of the stand-in for the Windows Runtime.
using System;
using Windows.UI.Xaml.Documents;

namespace Windows.UI.Text
{
	/// <summary>Character formatting values (bold, italic, underline).</summary>
	internal sealed class TextCharacterFormat : ITextCharacterFormat
	{
		public FormatEffect Bold { get; set; } = FormatEffect.Off;

		public FormatEffect Italic { get; set; } = FormatEffect.Off;

		public UnderlineType Underline { get; set; } = UnderlineType.None;

		public ITextCharacterFormat GetClone() => new TextCharacterFormat { Bold = Bold, Italic = Italic, Underline = Underline };
	}
}
