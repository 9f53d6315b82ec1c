// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Data
{
	public sealed class CurrentChangingEventArgs
	{
		public CurrentChangingEventArgs()
			: this(true)
		{
		}

		public CurrentChangingEventArgs(bool isCancelable)
		{
			IsCancelable = isCancelable;
		}

		public bool Cancel { get; set; }

		public bool IsCancelable { get; }
	}
}
