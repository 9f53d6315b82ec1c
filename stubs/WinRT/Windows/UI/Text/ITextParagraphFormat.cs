// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Text
{
	public interface ITextParagraphFormat
	{
		float SpaceAfter { get; }

		float SpaceBefore { get; }

		void SetSpaceAfter(float value);

		ITextParagraphFormat GetClone();
	}
}
