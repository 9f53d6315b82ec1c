// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.StartScreen
{
	public sealed class SecondaryTileVisualElements
	{
		internal SecondaryTileVisualElements()
		{
		}

		public Color BackgroundColor { get; set; }
		public ForegroundText ForegroundText { get; set; }
		public bool ShowNameOnSquare150x150Logo { get; set; }
		public bool ShowNameOnSquare310x310Logo { get; set; }
		public bool ShowNameOnWide310x150Logo { get; set; }
		public Uri Square30x30Logo { get; set; }
		public Uri Square71x71Logo { get; set; }
		public Uri Square150x150Logo { get; set; }
		public Uri Square310x310Logo { get; set; }
		public Uri Wide310x150Logo { get; set; }
	}
}
