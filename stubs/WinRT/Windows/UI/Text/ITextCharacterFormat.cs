// Part of the stand-in for the Windows Runtime.
using System;
using Windows.UI.Xaml.Documents;

namespace Windows.UI.Text
{
	public interface ITextCharacterFormat
	{
		FormatEffect Bold { get; set; }

		FormatEffect Italic { get; set; }

		UnderlineType Underline { get; set; }

		ITextCharacterFormat GetClone();
	}
}
