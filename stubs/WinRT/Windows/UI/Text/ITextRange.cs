// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Text
{
	public interface ITextRange
	{
		ITextCharacterFormat CharacterFormat { get; set; }

		int StartPosition { get; set; }

		int EndPosition { get; set; }

		string Text { get; set; }

		void ScrollIntoView(PointOptions value);
	}
}
