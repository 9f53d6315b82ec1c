// Part of the stand-in for the Windows Runtime.
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Activation;
using Windows.UI.Core;

namespace Windows.UI.Xaml
{
	/// <summary>
	/// The app. <see cref="Start"/> plays the host: it creates the window and its UI thread, creates the app
	/// there, calls OnWindowCreated and OnLaunched, and returns when the window closes. The launch is a fresh one
	/// (NotRunning) unless the last run with the same data folder was suspended (<see cref="Suspend"/> leaves a
	/// "Suspended" note in ApplicationData's root): then it follows a termination (Terminated), as on the phone
	/// after it ends a suspended app, and the note is removed. Errors thrown on the UI thread go to
	/// <see cref="UnhandledException"/>.
	/// </summary>
	public class Application
	{
		private static Application _current;

		public Application()
		{
			_current = this;
		}

		public static Application Current => _current;

		public ResourceDictionary Resources { get; set; } = new ResourceDictionary();

		public DebugSettings DebugSettings { get; } = new DebugSettings();

		public event SuspendingEventHandler Suspending;

		public event UnhandledExceptionEventHandler UnhandledException;

		/// <summary>Runs the app: creates it on the UI thread, launches it, and waits until the window closes.</summary>
		public static void Start(ApplicationInitializationCallback callback)
		{
			if (callback == null) throw new ArgumentNullException(nameof(callback));
			var window = Window.Main;
			var cancelRequested = 0;
			ConsoleCancelEventHandler onCancel = (s, e) =>
			{
				// The first Ctrl+C suspends the app and closes the window; a second one ends the process at once.
				if (Interlocked.Exchange(ref cancelRequested, 1) != 0) return;
				e.Cancel = true;
				window.Dispatcher.Post(CoreDispatcherPriority.High, () =>
				{
					_current?.Suspend();
					window.Close();
				});
			};
			Console.CancelKeyPress += onCancel;
			window.Dispatcher.Post(CoreDispatcherPriority.Normal, () =>
			{
				callback(new ApplicationInitializationCallbackParams());
				var app = _current ?? throw new InvalidOperationException("The initialization callback created no Application.");
				app.OnWindowCreated(new WindowCreatedEventArgs(window));
				var arguments = string.Join(" ", Environment.GetCommandLineArgs().Skip(1));
				app.Activate(new LaunchActivatedEventArgs(arguments, TakeSuspendedNote() ? ApplicationExecutionState.Terminated : ApplicationExecutionState.NotRunning));
			});
			try
			{
				window.Dispatcher.Stopped.WaitOne();
			}
			finally
			{
				Console.CancelKeyPress -= onCancel;
			}
		}

		protected virtual void OnLaunched(LaunchActivatedEventArgs args)
		{
		}

		protected virtual void OnActivated(IActivatedEventArgs args)
		{
		}

		protected virtual void OnSearchActivated(SearchActivatedEventArgs args)
		{
		}

		protected virtual void OnFileActivated(FileActivatedEventArgs args)
		{
		}

		protected virtual void OnFileOpenPickerActivated(FileOpenPickerActivatedEventArgs args)
		{
		}

		protected virtual void OnFileSavePickerActivated(FileSavePickerActivatedEventArgs args)
		{
		}

		protected virtual void OnCachedFileUpdaterActivated(CachedFileUpdaterActivatedEventArgs args)
		{
		}

		protected virtual void OnWindowCreated(WindowCreatedEventArgs args)
		{
		}

		/// <summary>
		/// The host activates the running app (on its UI thread): launches go to OnLaunched, searches to
		/// OnSearchActivated, files and contracts to their own methods, everything else (continuations) to OnActivated.
		/// </summary>
		internal void Activate(IActivatedEventArgs args)
		{
			switch (args)
			{
				case LaunchActivatedEventArgs launch: OnLaunched(launch); break;
				case SearchActivatedEventArgs search: OnSearchActivated(search); break;
				case FileActivatedEventArgs file: OnFileActivated(file); break;
				case FileOpenPickerActivatedEventArgs openPicker: OnFileOpenPickerActivated(openPicker); break;
				case FileSavePickerActivatedEventArgs savePicker: OnFileSavePickerActivated(savePicker); break;
				case CachedFileUpdaterActivatedEventArgs updater: OnCachedFileUpdaterActivated(updater); break;
				default: OnActivated(args); break;
			}
		}

		/// <summary>Hands an activation (e.g. a picker or sign-in continuation) to the running app on its UI thread.</summary>
		internal static void ActivateFromHost(IActivatedEventArgs args)
		{
			var window = Window.Main;
			window.Dispatcher.Post(CoreDispatcherPriority.Normal, () => _current?.Activate(args));
		}

		/// <summary>
		/// Raises Suspending, waits (up to five seconds) for the deferrals taken to complete, and leaves the note
		/// that the next launch follows a termination.
		/// </summary>
		internal void Suspend()
		{
			var operation = new SuspendingOperation(DateTimeOffset.Now.AddSeconds(5));
			Suspending?.Invoke(this, new SuspendingEventArgs(operation));
			operation.WaitForDeferrals(TimeSpan.FromSeconds(5));
			Directory.CreateDirectory(Path.GetDirectoryName(SuspendedNotePath));
			File.WriteAllText(SuspendedNotePath, string.Empty);
		}

		/// <summary>The note a suspension leaves in the data folder's root (ApplicationData's, SOLRIDEX_DATA).</summary>
		private static string SuspendedNotePath => Path.Combine(Windows.Storage.ApplicationData.RootPath(), "Suspended");

		/// <summary>Whether the last run was suspended (it left the note); the note is removed.</summary>
		private static bool TakeSuspendedNote()
		{
			var path = SuspendedNotePath;
			if (!File.Exists(path)) return false;
			File.Delete(path);
			return true;
		}

		/// <summary>Gives an error thrown on the UI thread to UnhandledException; unhandled ones are written to the error output.</summary>
		internal static void ReportUnhandled(Exception exception)
		{
			var args = new UnhandledExceptionEventArgs(exception);
			try
			{
				_current?.UnhandledException?.Invoke(_current, args);
			}
			catch (Exception ex)
			{
				Console.Error.WriteLine("UnhandledException handler failed: " + ex);
			}
			if (!args.Handled) Console.Error.WriteLine("Unhandled exception on the UI thread: " + exception);
		}
	}
}
