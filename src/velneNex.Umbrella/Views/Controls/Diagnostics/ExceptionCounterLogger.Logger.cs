using System;
using System.Globalization;
using System.Reactive.Concurrency;
using System.Threading;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;

namespace velneNex.Umbrella.Views.Controls.Diagnostics
{
	/// <summary>
	/// A logger that counts the errors logged and shows the count on screen, over the window:
	/// <see cref="Count"/> shows the number, and <see cref="Indicator"/> is shown once there is
	/// at least one error.
	/// </summary>
	public partial class ExceptionCounterLogger : Control, ILogger
	{
		private int _count;
		private Popup _popup;

		public ExceptionCounterLogger()
		{
			DefaultStyleKey = typeof(ExceptionCounterLogger);
		}

		/// <summary>
		/// Creates the logger; register it in the logger repository, then <see cref="Open"/> it on
		/// the dispatcher.
		/// </summary>
		public static ExceptionCounterLogger CreateExceptionCounterLogger()
		{
			return new ExceptionCounterLogger();
		}

		string ILogger.Name => nameof(ExceptionCounterLogger);

		public LogLevel LogLevel => LogLevel.Error;

		/// <summary>
		/// The number of errors logged so far.
		/// </summary>
		public int ErrorsCount => _count;

		public void Log(LoggingEvent loggingEvent)
		{
			if (loggingEvent == null || (loggingEvent.Level < LogLevel.Error && loggingEvent.Exception == null))
			{
				return;
			}

			Interlocked.Increment(ref _count);

			// Logged from any thread; the count is shown on the dispatcher.
			this.GetDispatcherScheduler().Schedule(UpdateCount);
		}

		/// <summary>
		/// Shows the counter over the window (call it on the dispatcher).
		/// </summary>
		public void Open()
		{
			if (_popup == null)
			{
				_popup = new Popup { Child = this };
			}

			_popup.IsOpen = true;
			UpdateCount();
		}

		private void UpdateCount()
		{
			var count = _count;

			if (Count != null)
			{
				Count.Text = count.ToString(CultureInfo.InvariantCulture);
			}

			if (Indicator != null)
			{
				Indicator.Visibility = count > 0 ? Visibility.Visible : Visibility.Collapsed;
			}
		}
	}
}
