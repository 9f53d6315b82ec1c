/*
 * Turns a CoreWindow's Activated and Closed events into observables and uses them to await the
 * window's activation or closing. Activate and Close run on the window's dispatcher at high
 * priority, start listening for the event, trigger the action, then wait for the event.
 */
using System;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.ApplicationModel.Core;
using Windows.UI.Core;

using velneNex.Umbrella.Presentation.Extensions;

namespace velneNex.Umbrella.Views.Services.ViewPresenters
{
	public static class CoreWindowExtensions
	{
		/// <summary>
		/// The handler is attached only while subscribed, and by default notifications are
		/// delivered on the thread that raises the event.
		/// </summary>
		public static IObservable<EventPattern<WindowActivatedEventArgs>> ObserveActivated(this CoreWindow window, IScheduler scheduler = null)
			=> Observable
				.FromEventPattern<TypedEventHandler<CoreWindow, WindowActivatedEventArgs>, WindowActivatedEventArgs>(
					eh => window.Activated += eh,
					eh => window.Activated -= eh,
					scheduler ?? Scheduler.Immediate)
				;

		public static async Task Activate(this CoreWindow window, CancellationToken ct)
			=> await window.Dispatcher.ToScheduler(DispatcherPriority.High).Run(async ct2 =>
			{
				try
				{
					// The wait starts before window.Activate() so that an Activated event raised
					// during that call is not missed.
					var activated = window.ObserveActivated().FirstAsync(ct);

					window.Activate();

					await activated;
				}
				catch (OperationCanceledException)
				{
					// On cancellation the window is closed, and the rethrow still passes the
					// cancellation to the caller.
					window.Close();

					throw;
				}
			}, ct);

		public static IObservable<EventPattern<CoreWindowEventArgs>> ObserveClosed(this CoreWindow window, IScheduler scheduler = null)
			=> Observable
				.FromEventPattern<TypedEventHandler<CoreWindow, CoreWindowEventArgs>, CoreWindowEventArgs>(
					eh => window.Closed += eh,
					eh => window.Closed -= eh,
					scheduler ?? Scheduler.Immediate)
				;

		public static async Task Close(this CoreWindow window, CancellationToken ct)
			=> await window.Dispatcher.ToScheduler(DispatcherPriority.High).Run(async ct2 =>
			{
				// As in Activate, listening for Closed starts before Close() so the event cannot
				// fire before it is observed.
				var closed = window.ObserveClosed().FirstAsync(ct);

				window.Close();

				await closed;
			}, ct);
	}
}
