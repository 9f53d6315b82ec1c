// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Windows.UI.Notifications
{
	/// <summary>Shows toasts: each is kept while shown and dismissed (timed out) after seven seconds.</summary>
	public sealed class ToastNotifier
	{
		private static readonly TimeSpan ShowTime = TimeSpan.FromSeconds(7);
		private readonly Dictionary<ToastNotification, Timer> _shown = new Dictionary<ToastNotification, Timer>();

		internal ToastNotifier()
		{
		}

		internal IReadOnlyList<ToastNotification> Shown
		{
			get
			{
				lock (_shown) return _shown.Keys.ToList();
			}
		}

		public void Show(ToastNotification notification)
		{
			if (notification == null) throw new ArgumentNullException(nameof(notification));
			lock (_shown)
			{
				if (_shown.ContainsKey(notification)) return;
				// Unlike WinRT, nothing appears on screen; after seven seconds Dismissed fires as
				// TimedOut, on a thread-pool thread.
				_shown[notification] = new Timer(_ => End(notification, ToastDismissalReason.TimedOut), null, ShowTime, Timeout.InfiniteTimeSpan);
			}
		}

		private void End(ToastNotification notification, ToastDismissalReason reason)
		{
			Timer timer;
			lock (_shown)
			{
				if (!_shown.TryGetValue(notification, out timer)) return;
				_shown.Remove(notification);
			}
			timer.Dispose();
			notification.RaiseDismissed(reason);
		}
	}
}
