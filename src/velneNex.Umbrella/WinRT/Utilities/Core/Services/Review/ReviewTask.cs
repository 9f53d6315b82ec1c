/*
 * Opens the store's review page for the running app by launching a ms-windows-store URI built from
 * its AppId. The work runs as an async value on the scheduler passed to the constructor.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reactive;
using Windows.ApplicationModel.Store;
using Windows.System;
using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.WinRT.Utilities.Core.Services.Review
{
	public class ReviewTask : IReviewTask
	{
		private System.Reactive.Concurrency.IScheduler _dispatcher;

		public ReviewTask(System.Reactive.Concurrency.IScheduler dispatcher)
		{
			_dispatcher = dispatcher;
		}

		IAsyncValue<Unit> IReviewTask.ReviewCurrentApp()
		{
			return AsyncValue.FromAsync(async () =>
			{
				// The AppId is read inside the lambda, so it is fetched only when the async work
				// runs.
				var appId = CurrentApp.AppId;
				//Following should open a store link for this app
				await Launcher.LaunchUriAsync(new Uri("ms-windows-store:reviewapp?appid={0}".InvariantCultureFormat(appId)));
				// Unit.Default only signals completion. The launcher's result is not passed on.
				return Unit.Default;
			}, _dispatcher);
		}
	}
}
