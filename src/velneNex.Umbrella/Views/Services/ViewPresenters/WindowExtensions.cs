namespace velneNex.Umbrella.Views.Services.ViewPresenters
{
	using System;
	using System.Reactive;
	using System.Reactive.Concurrency;
	using System.Reactive.Linq;
	using System.Reactive.Threading.Tasks;
	using System.Threading;
	using System.Threading.Tasks;
	using Windows.UI.Core;
	using Windows.UI.Xaml;
	using Presentation.Extensions;

	public static class WindowExtensions
	{
		/// <summary>
		/// Observes the <see cref="window.Activated"/> event.
		/// </summary>
		/// <param name="window">The window.</param>
		public static IObservable<EventPattern<WindowActivatedEventArgs>> ObserveActivated(this Window window, IScheduler scheduler = null)
		{
			// Events are delivered on Scheduler.Immediate unless a scheduler is given, so handlers
			// run on the thread that raised the event.
			return Observable
			.FromEventPattern<WindowActivatedEventHandler, WindowActivatedEventArgs>(
				h => window.Activated += h,
				h => window.Activated -= h,
				scheduler ?? Scheduler.Immediate);
		}

		/// <summary>
		/// Activates the specified window.
		/// </summary>
		/// <param name="window">The window.</param>
		/// <param name="ct">Cancellation token</param>
		public static async Task Activate(this Window window, CancellationToken ct)
		{
			// The work runs on the window's dispatcher, because window members are only usable
			// from its UI thread.
			await window.Dispatcher.ToScheduler().Run(async ct2 =>
			{
				try
				{
					// Create our awaiter
					var sp = window.ObserveActivated().FirstAsync(ct);

					// Activate the window
					window.Activate();

					await sp;
				}
				catch (OperationCanceledException)
				{
					// On cancellation the window is closed before the exception is rethrown, so a
					// cancelled activation does not leave the window open.
					window.Close();
					throw;
				}
			}, ct);
		}

		/// <summary>
		/// Observes the <see cref="window.Closed"/> event.
		/// </summary>
		/// <param name="window">The window.</param>
		public static IObservable<EventPattern<CoreWindowEventArgs>> ObserveClosed(this Window window, IScheduler scheduler = null)
		{
			return Observable
				.FromEventPattern<WindowClosedEventHandler, CoreWindowEventArgs>(
					h => window.Closed += h,
					h => window.Closed -= h,
					scheduler ?? Scheduler.Immediate);
		}

		/// <summary>
		/// Closes the specified window.
		/// </summary>
		/// <param name="window">The window.</param>
		/// <param name="ct">Cancellation token</param>
		public static async Task Close(this Window window, System.Threading.CancellationToken ct)
		{
			await window.Dispatcher.ToScheduler().Run(async ct2 =>
			{
				// Create our awaiter
				var sp = window.ObserveClosed().FirstAsync(ct);

				// Close the window
				window.Close();

				// Completes only when Closed fires or ct is cancelled.
				await sp;
			}, ct);

		}

		/// <summary>
		/// Observes the <see cref="window.VisibilityChanged"/> event.
		/// </summary>
		/// <param name="window">The window.</param>
		public static IObservable<EventPattern<VisibilityChangedEventArgs>> ObserveVisibilityChanged(this Window window, IScheduler scheduler = null)
		{
			return Observable
				.FromEventPattern<WindowVisibilityChangedEventHandler, VisibilityChangedEventArgs>(
					h => window.VisibilityChanged += h,
					h => window.VisibilityChanged -= h,
					scheduler ?? Scheduler.Immediate);
		}
	}
}
