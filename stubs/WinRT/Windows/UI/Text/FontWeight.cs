// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Text
{
	public struct FontWeight
	{
		public ushort Weight;
	}
}
