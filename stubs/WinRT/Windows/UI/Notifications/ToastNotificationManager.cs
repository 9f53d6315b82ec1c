// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Data.Xml.Dom;

namespace Windows.UI.Notifications
{
	public static class ToastNotificationManager
	{
		private static readonly ToastNotifier _notifier = new ToastNotifier();

		public static ToastNotifier CreateToastNotifier() => _notifier;

		public static XmlDocument GetTemplateContent(ToastTemplateType type) => NotificationTemplates.Toast(type);
	}
}
