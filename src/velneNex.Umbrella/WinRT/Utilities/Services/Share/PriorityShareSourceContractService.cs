/*
 * Lets view models supply content for the system share request. The constructors subscribe to the
 * current view's DataTransferManager.DataRequested on the dispatcher scheduler. Register runs the
 * caller's configuration on a new builder and tracks the builder's enabled stream. It then marks
 * the registration active, either while its view model's view is loaded or, when a navigation
 * controller exists, while the page request recorded at registration is still current. On each
 * data request the last matching enabled registration fills the package under a deferral; if none
 * is enabled, a matching disabled one with inactive text fails the request with that text.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Presentation.Navigation;
using Windows.ApplicationModel.DataTransfer;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace velneNex.Umbrella.WinRT.Utilities.Services.Share
{
	public class PriorityShareSourceContractService : IShareSourceContractService
	{
		#region Constants and Fields

		private static readonly ILog _log = LogManager.GetLogger(typeof(ShareSourceContractService));

		/// <summary>
		/// Null with the one-argument constructor; this null decides whether activity means a
		/// loaded view or a matching navigation request.
		/// </summary>
		private readonly INavigationController _navController;

		private readonly IScheduler _dispatcher;

		/// <summary>
		/// Kept in registration order, because the data request handler picks the last matching
		/// entry.
		/// </summary>
		private List<BuilderRegistration> _builders = new List<BuilderRegistration>();

		#endregion

		public PriorityShareSourceContractService(IScheduler dispatcher)
		{
			_dispatcher = dispatcher;
			// Runs on the dispatcher because GetForCurrentView returns the manager of the view
			// bound to the calling thread.
			dispatcher.Schedule(() =>
			{
				var dataTransferManager = DataTransferManager.GetForCurrentView();
				dataTransferManager.DataRequested += ShareSourceContractService_DataRequested;
			});
		}

		public PriorityShareSourceContractService(INavigationController navController, IScheduler dispatcher)
		{
			_navController = navController;
			_dispatcher = dispatcher;
			dispatcher.Schedule(() =>
			{
				var dataTransferManager = DataTransferManager.GetForCurrentView();
				dataTransferManager.DataRequested += ShareSourceContractService_DataRequested;
			});
		}

		#region Implementation of IShareSourceContractService

		public IDisposable Register(Action<IShareSourceContractBuilder> builderHandler)
		{
			var disposables = new CompositeDisposable();

			var builderRegistration = new BuilderRegistration();
			builderHandler(builderRegistration.Builder);
			// Throws if the handler did not set a package action, before anything is added to the
			// list.
			if (builderRegistration.Builder.PackageBuilderAction == null)
				throw new InvalidOperationException(
					"No PackageBuilderAction defined. You must provide an action to handle the share operation (i.e. you have to use the 'Share' method on the builder).");

			_builders.Add(builderRegistration);
			// Starts mirroring the builder's IsEnabled stream; with the default stream the
			// registration becomes enabled.
			builderRegistration.Start();

			if (_navController == null)
			{
				// Once the view is available the registration turns active, and Finally clears it
				// after the first Unloaded, an error or disposal of the subscription.
				builderRegistration.Builder.ViewModelInstance.View.ToObservable().SelectMany(view =>
				{
					if (_log.IsDebugEnabled)
					{
						_log.DebugFormat("Share source for {0} enabled.", builderRegistration.Builder.ViewModelInstance.GetType().FullName);
					}
					builderRegistration.IsActive = true;
					return view
						.Unloaded
						.Take(1)
						.Finally(() =>
						{
							if (_log.IsDebugEnabled)
							{
								_log.DebugFormat("Share source for {0} disabled.", builderRegistration.Builder.ViewModelInstance.GetType().FullName);
							}
							builderRegistration.IsActive = false;
						});
				}).Subscribe(
					(_) =>
					{
					},
					(e) =>
					{
						_log.Error(e);
					}).DisposeWith(disposables); ;
			}
			else
			{
				// Captures the request current now; the registration only matches later while the
				// controller still reports this same request.
				builderRegistration.PageRequest = _navController.CurrentRequest;
			}

			// Disposing the returned handle removes the registration, ends its IsEnabled
			// subscription and disposes the view subscription.
			Actions.ToDisposable(() =>
			{
				_builders.Remove(builderRegistration);
				builderRegistration.Dispose();
			}).DisposeWith(disposables);

			return disposables;
		}
		#endregion

		private void ShareSourceContractService_DataRequested(DataTransferManager sender, DataRequestedEventArgs args)
		{
			BuilderRegistration[] activeRegistrations = _builders.Where(
				 b =>
					 _navController != null
					 ? b.PageRequest == _navController.CurrentRequest
					 : b.IsActive).ToArray();

			if (activeRegistrations.Length > 1)
			{
				// Only a warning; the last enabled registration in list order is still used.
				_log.WarnFormat("There is more than one ShareSource available at this time (using the last enabled): {0}",
					string.Join(", ", activeRegistrations.Select(r => r.Builder.ViewModelInstance.GetType().Name)));
			}

			if (activeRegistrations.Any(reg => reg.IsEnabled))
			{
				try
				{
					// The deferral keeps the share request open across the asynchronous work.
					// Complete is reached also when the package action throws; the error is logged.
					DataRequestDeferral deferral = args.Request.GetDeferral();

					_dispatcher.Schedule(async ct =>
					{
						Stopwatch watch = Stopwatch.StartNew();

						// Example: registrations A (enabled), B (enabled), C (disabled) all match;
						// B is used.
						ShareSourceContractBuilder builder = activeRegistrations.Last(reg => reg.IsEnabled)
							.Builder;



						// Each provider is registered as a deferred format, and its function is
						// invoked with ct only when a share target asks for that format.
						foreach (KeyValuePair<string, Func<CancellationToken, Task<object>>> asyncProvider in builder.AsyncProviders
							)
						{
							var value = asyncProvider.Value;
							args.Request.Data.Properties.FileTypes.Add("*.*"); // Making sure the provider can print something (not documented...)
							args.Request.Data.SetDataProvider(asyncProvider.Key,
								async p => await BuildProviderHandler(value(ct), p));
						}

						try
						{
							await builder.PackageBuilderAction(ct, new ShareDataPackage(args.Request.Data));
						}
						catch (Exception e)
						{
							_log.Error(e);
						}

						// A package action taking, for example, 250 ms logs this warning, but the
						// deferral is still completed.
						if (watch.Elapsed > TimeSpan.FromMilliseconds(200))
						{
							this.Log().WarnFormat("The share operation in {0} took more than 200ms, please use the *Provider directives for long deffered content.", builder.ViewModelInstance.GetType().Name);
						}

						deferral.Complete();
					});
				}
				catch (Exception e)
				{
					_log.Error(e);
				}
			}
			else
			{
				// Runs only when no matching registration is enabled; if no matching disabled one
				// has non-blank inactive text, the request is left untouched.
				_builders.LastOrDefault(b => (_navController != null ? b.PageRequest == _navController.CurrentRequest : b.IsActive) && !b.IsEnabled && !string.IsNullOrWhiteSpace(b.Builder.InnactiveText)).Maybe(last =>
				{
					args.Request.FailWithDisplayText(last.Builder.InnactiveText);
				});
			}
		}

		/// <summary>
		/// Bridges a provider task to the data provider request.
		/// </summary>
		private async Task BuildProviderHandler(Task<object> task, DataProviderRequest p)
		{
			// deferral is required for async operations
			DataProviderDeferral deferral = p.GetDeferral();
			// The deferral stays open until the provider task ends. If the task throws, SetData
			// is skipped, the error is logged and Complete still runs.
			try
			{
				var val = await task;
				p.SetData(val);
			}
			catch (Exception e)
			{
				_log.Error(e);
			}
			finally
			{
				deferral.Complete();
			}
		}

		/// <summary>
		/// Pairs a builder with its activity state and the subscriptions that must end when the
		/// registration is disposed.
		/// </summary>
		private class BuilderRegistration : IDisposable
		{
			private readonly CompositeDisposable _subscriptions = new CompositeDisposable();

			public BuilderRegistration()
			{
				Builder = new ShareSourceContractBuilder();
			}

			public void Start()
			{
				Builder.IsEnabled.Subscribe(status =>
				{
					IsEnabled = status;
				}, (e) =>
				{
					// On error IsEnabled keeps the last value it received.
					this.Log().Error("IsEnabled observable failed", e);
				}).DisposeWith(_subscriptions);
			}

			/// <summary>
			/// Set only when the service has a navigation controller.
			/// </summary>
			public NavigationRequest PageRequest { get; set; }

			public ShareSourceContractBuilder Builder { get; private set; }

			public bool IsActive { get; set; }
			public bool IsEnabled { get; private set; }

			#region Implementation of IDisposable

			public void Dispose()
			{
				_subscriptions.Dispose();
			}

			#endregion
		}
	}
}
