// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Foundation;

namespace Windows.UI.Xaml.Documents
{
	public sealed class Hyperlink : Span
	{
		public Hyperlink()
		{
		}

		public Uri NavigateUri { get; set; }

		public event TypedEventHandler<Hyperlink, HyperlinkClickEventArgs> Click;
	}
}
