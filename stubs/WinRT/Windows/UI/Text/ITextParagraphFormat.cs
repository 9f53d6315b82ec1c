// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Text
{
	public interface ITextParagraphFormat
	{
		float SpaceAfter { get; set; }

		ITextParagraphFormat GetClone();
	}
}
