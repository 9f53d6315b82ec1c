// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Data.Xml.Dom;
using Windows.Foundation;

namespace Windows.UI.Notifications
{
	/// <summary>A toast: once shown it is dismissed as timed out after seven seconds unless hidden before.</summary>
	public sealed class ToastNotification
	{
		public ToastNotification(XmlDocument content)
		{
			Content = content ?? throw new ArgumentNullException(nameof(content));
		}

		public XmlDocument Content { get; }

		public DateTimeOffset? ExpirationTime { get; set; }

		public event TypedEventHandler<ToastNotification, object> Activated;

		public event TypedEventHandler<ToastNotification, ToastDismissedEventArgs> Dismissed;

		public event TypedEventHandler<ToastNotification, ToastFailedEventArgs> Failed;

		internal void RaiseDismissed(ToastDismissalReason reason) => Dismissed?.Invoke(this, new ToastDismissedEventArgs(reason));
	}
}
