/*
 * Sends log events to a per-session file in the app's local Logs folder, and persists an enabled
 * flag in local settings. ILogger.Log pushes each event into a subject. Start subscribes to that
 * subject, opens the file on the file-access scheduler, and writes the events in 250 ms batches.
 * Stop and Dispose release that session and lower LogLevel, and the constructor reapplies the
 * stored flag so an enabled logger starts again.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Windows.Storage;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;


namespace velneNex.Umbrella.Logging
{
	public sealed class FileLogger : ILogger, IDisposable
	{
		/// <summary>
		/// Single entry point for events; Start subscribes to it twice, once to collect early
		/// events and once through the timed buffer that writes.
		/// </summary>
		private readonly Subject<LoggingEvent> _events = new Subject<LoggingEvent>();
		/// <summary>
		/// Start's file setup, the buffer timer and every write callback run on this scheduler.
		/// </summary>
		private readonly IScheduler _fileAccessSchedulers;
		private readonly ILoggingFormatter _formatter;
		/// <summary>
		/// Holds the current session's writer and buffer subscription; null before Start's
		/// scheduled setup runs and after Stop.
		/// </summary>
		private CompositeDisposable _loggingDisposables;

		#region Constructors

		/// <summary>
		/// LogLevel starts at Error; the scheduled step feeds the stored flag to the IsEnabled
		/// setter, which stores it again and then starts or stops logging.
		/// </summary>
		public FileLogger(IScheduler fileAccessScheduler, ILoggingFormatter formatter = null)
		{
			if (fileAccessScheduler == null)
				throw new ArgumentNullException("fileAccessScheduler");

			_fileAccessSchedulers = fileAccessScheduler;

			this._formatter = formatter ?? new DefaultLoggingFormatter();

			this.LogLevel = LogLevel.Error;

			fileAccessScheduler.Schedule(
				() =>
				{
					this.IsEnabled = this.ConfigurationIsEnabled;
				});
		}

		/// <summary>
		/// Builds an event loop named FileLogger from the schedulers and passes it to the main
		/// constructor.
		/// </summary>
		[Obsolete]
		public FileLogger(ISchedulers schedulers, ILoggingFormatter formatter = null)
			: this(schedulers.CreateEventLoop(null, "FileLogger"), formatter)
		{
		}

		#endregion Constructors


		public bool IsEnabled
		{
			// Reading has a side effect: when the stored flag is true it raises LogLevel to Debug
			// and asks LogManager to refresh.
			get
			{
				bool isEnabled = this.ConfigurationIsEnabled;
				if (isEnabled)
				{
					this.LogLevel = LogLevel.Debug;
					LogManager.RefreshLogLevel();
				}
				return isEnabled;
			}

			set
			{
				// The flag is saved on the file scheduler, but Start or Stop runs at once on the
				// calling thread.
				_fileAccessSchedulers.Schedule(() =>
					ApplicationData.Current.LocalSettings.Values["FileLogger.Enabled"] = value);

				if (value)
				{
					this.Start();
				}
				else
				{
					this.Stop();
				}
			}
		}

		private bool ConfigurationIsEnabled
		{
			// A missing setting counts as disabled.
			get { return (bool)ApplicationData.Current.LocalSettings.Values.GetValueOrDefault<string, object>("FileLogger.Enabled", false); }

			set { ApplicationData.Current.LocalSettings.Values["FileLogger.Enabled"] = value; }
		}

		private void Stop()
		{
			lock (this)
			{
				_loggingDisposables.SafeDispose();
				_loggingDisposables = null;
			}

			// Once stopped, LogLevel drops to Info and LogManager is asked to refresh.
			this.LogLevel = LogLevel.Info;
			LogManager.RefreshLogLevel();
		}

		private void Start()
		{
			// Named from the current UTC time down to milliseconds, so each Start normally opens a
			// fresh file.
			var fileName = "{0:yyyyMMdd-hhmmssfff}.log".InvariantCultureFormat(DateTime.UtcNow);

			IList<LoggingEvent> startupMessages = new List<LoggingEvent>();

			// Events logged before the file is open are kept in this list until the first batch
			// that finds it non-empty replays them and ends this subscription.
			IDisposable observableStartupMsg =
				this._events.Subscribe(message=>startupMessages.Add(message), e => { });

			#region Open Files

			_fileAccessSchedulers.Schedule(async () =>
			{
				// Any earlier session's writer and subscription are released before the new pair
				// is created.
				_loggingDisposables.SafeDispose();
				_loggingDisposables = new CompositeDisposable(2);

				// Creates folder(s) if needed
				var logFolder = await ApplicationData.Current.LocalFolder.CreateFolderAsync("Logs", CreationCollisionOption.OpenIfExists);
				logFolder = logFolder ?? await ApplicationData.Current.LocalFolder.CreateFolderAsync("Logs");

				// Creates file (replace existing)
				var logFile = await logFolder.CreateFileAsync(fileName, CreationCollisionOption.ReplaceExisting);
				var fileJuxé = await logFile.OpenAsync(FileAccessMode.ReadWrite);

				var writer = new StreamWriter(fileJuxé.AsStreamForWrite())
					.DisposeWith(_loggingDisposables);
				// Each written line reaches the file without waiting for the writer's buffer to
				// fill.
				writer.AutoFlush = true;

				// Buffers log events for 250ms
				_events.Buffer(TimeSpan.FromMilliseconds(250), _fileAccessSchedulers)
					.Subscribe(buffMsgs =>
					{
						IEnumerable<LoggingEvent> outMsgs;

						// Check for any startup messages that must be written
						if (startupMessages.Any())
						{
							observableStartupMsg.Dispose();

							// A collected event is dropped when the batch holds one from the same
							// thread with the same message text, since an event raised after the
							// buffer subscribed reaches both subscribers.
							outMsgs = startupMessages
								// remove any messages that are duplicated in buffMsgs
								// (since we have subscribed before scheduling our bg task)
								.Where(msg => buffMsgs.None(buffMsg =>
									buffMsg.ManagedThreadId == msg.ManagedThreadId &&
									buffMsg.Message.ToString() == msg.Message.ToString()))
								// add all the startup messages before buffMsgs
								.Concat(buffMsgs)
								.ToList();

							startupMessages.Clear();
						}
						else
							outMsgs = buffMsgs;

						// Write to file
						foreach (var msg in outMsgs)
						{
							var trace = this._formatter.Format(msg);
							writer.WriteLine(trace);
						}
					})
					.DisposeWith(_loggingDisposables);
			});
			#endregion

			this.LogLevel = LogLevel.Debug;
			LogManager.RefreshLogLevel();
		}

		~FileLogger()
		{
			this.Dispose(false);
		}

		/// <summary>
		/// Subject delivery: with no subscriber yet, the event is simply not kept.
		/// </summary>
		void ILogger.Log(LoggingEvent loggingEvent)
		{
			_events.OnNext(loggingEvent);
		}

		public LogLevel LogLevel { get; set; }

		string ILogger.Name => nameof(FileLogger);

		public void Dispose()
		{
			this.Dispose(true);
		}

		private void Dispose(bool disposing)
		{
			// The finalizer's Dispose(false) follows the same steps apart from suppressing
			// finalization.
			this._loggingDisposables.SafeDispose();

			if (disposing)
			{
				GC.SuppressFinalize(this);
			}

			this.Stop();

			this._events.Dispose();
		}
	}

	public class DefaultLoggingFormatter 
		: ILoggingFormatter
	{
		private string _dateTimeFormatString;

		public DefaultLoggingFormatter(string dateTimeFormatString = null)
		{
			// Null or whitespace falls back to an invariant year-month-day 'T' 24-hour time
			// pattern with milliseconds.
			this._dateTimeFormatString = dateTimeFormatString.IsNullOrWhiteSpace()
				? "yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fff"
				: dateTimeFormatString;

		}

		public string Format(LoggingEvent loggingEvent)
		{
			// With an exception, its text follows on a second, tab-indented line.
			if (loggingEvent.Exception != null)
			{
				var exceptionString = loggingEvent.Exception.SelectOrDefault(e => e.ToString());
				return "[{0}][{1:o}][{2}][{3}/{4}][{5}] {6}\n\t{7}".InvariantCultureFormat(
										loggingEvent.Sequence,
										loggingEvent.Timestamp.ToString(this._dateTimeFormatString, System.Globalization.CultureInfo.InvariantCulture),
										loggingEvent.ThreadName,
										loggingEvent.ManagedThreadId,
										loggingEvent.Level.ToString().ToUpperInvariant(),
										loggingEvent.Source.GetShortName(),
										loggingEvent.Message,
										exceptionString);
			}

			// Fields in order: sequence, timestamp, thread name, thread id/upper-case level, short
			// source name, then the message.
			return "[{0}][{1:o}][{2}][{3}/{4}][{5}] {6}".InvariantCultureFormat(
									loggingEvent.Sequence,
									loggingEvent.Timestamp.ToString(this._dateTimeFormatString, System.Globalization.CultureInfo.InvariantCulture),
									loggingEvent.ThreadName,
									loggingEvent.ManagedThreadId,
									loggingEvent.Level.ToString().ToUpperInvariant(),
									loggingEvent.Source.GetShortName(),
									loggingEvent.Message);
		}
	}
}
