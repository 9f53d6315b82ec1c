// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Data.Xml.Dom;

namespace Windows.UI.Notifications
{
	public sealed class TileNotification
	{
		public TileNotification(XmlDocument content)
		{
			Content = content ?? throw new ArgumentNullException(nameof(content));
		}

		public XmlDocument Content { get; }

		public DateTimeOffset? ExpirationTime { get; set; }

		public string Tag { get; set; }
	}
}
