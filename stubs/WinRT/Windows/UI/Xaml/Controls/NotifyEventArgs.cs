// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Controls
{
	public sealed class NotifyEventArgs
	{
		internal NotifyEventArgs(string value)
		{
			Value = value;
		}

		public string Value { get; }
	}
}
