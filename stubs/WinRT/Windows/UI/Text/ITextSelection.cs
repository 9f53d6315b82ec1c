// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Text
{
	public interface ITextSelection : ITextRange
	{
	}
}
