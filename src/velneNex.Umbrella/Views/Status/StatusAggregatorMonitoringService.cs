/*
 * Mirrors the status aggregator's IsBusy flag onto the progress indicator of the current view's
 * status bar. Start watches IsBusy, including its current value, on the dispatcher scheduler and
 * hands each value with a CancellationToken to UpdateStatusProgress, which shows or hides the
 * indicator. Disposing the subscription that Start returns ends the monitoring.
 */
using System;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.WinRT.Utilities.Status;

namespace velneNex.Umbrella.Views.Status
{
	public class StatusAggregatorMonitoringService : IStatusAggregatorMonitoringService
	{
		private readonly IStatusAggregator _statusAggregator;
		private readonly IScheduler _dispatcherScheduler;

		public StatusAggregatorMonitoringService(IStatusAggregator statusAggregator, IScheduler dispatcherScheduler)
		{
			_statusAggregator = statusAggregator.Validation().NotNull(nameof(statusAggregator));
			_dispatcherScheduler = dispatcherScheduler.Validation().NotNull(nameof(dispatcherScheduler));
		}

		public IDisposable Start()
		{
			// The change notification carries no value, so IsBusy is re-read from the aggregator.
			// Errors are logged, and values need no handler because the work happens in
			// UpdateStatusProgress.
			return _statusAggregator
				.ObservePropertyWithInitialValue(nameof(IStatusAggregator.IsBusy), _dispatcherScheduler)
				.Select(_ => _statusAggregator.IsBusy)
				.SelectManyDisposePrevious((isBusy, ct) => UpdateStatusProgress(ct, isBusy))
				.Subscribe(
					_ => { },
					error => this.Log().Error("Observing IsBusy property on IStatusAggregator.", error));
		}

		private Task UpdateStatusProgress(CancellationToken ct, bool isBusy)
		{
			// StatusBar.GetForCurrentView belongs to the current view, so the lookup and the show
			// or hide call run inside the dispatcher scheduler. AsTask(ct2) lets the token cancel
			// the await.
			return _dispatcherScheduler.Run(async ct2 =>
			{
				var progressIndicator = Windows.UI.ViewManagement.StatusBar.GetForCurrentView();

				if (isBusy)
				{
					await progressIndicator.ProgressIndicator.ShowAsync().AsTask(ct2);
				}
				else
				{
					await progressIndicator.ProgressIndicator.HideAsync().AsTask(ct2);
				}
			}, ct);
		}
	}
}
