using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.ApplicationModel.DataTransfer;
using Windows.UI.Xaml;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Navigation;

namespace velneNex.Umbrella.WinRT.Utilities.Services.Share
{
	public class ShareSourceContractService : IShareSourceContractService
	{
		private static readonly ILog _log = LogManager.GetLogger(typeof(ShareSourceContractService));
		private readonly INavigationController _navController;
		private readonly IScheduler _dispatcher;

		[Obsolete("Specify dispatcher scheduler insteed of ISchedulers")]
		public ShareSourceContractService(ISchedulers schedulers)
			: this(schedulers.Dispatcher)
		{
		}

		private List<BuilderRegistration> _builders = new List<BuilderRegistration>();

		public ShareSourceContractService(IScheduler dispatcher)
		{
			_dispatcher = dispatcher;

			// This code has to be executed when the window is already realized. (This is why we don't use Application.OnLoaded())
			// It's already realized when the page is navigated, but since the window is needed we can't wait. It's too late.
			dispatcher.Schedule(() =>
			{
				var manager = DataTransferManager.GetForCurrentView();
				manager.DataRequested += ShareSourceContractService_DataRequested;
			});
		}

		public ShareSourceContractService(INavigationController navController, IScheduler dispatcher)
		{
			_navController = navController;
			_dispatcher = dispatcher;

			// This code has to be executed when the window is already realized. (This is why we don't use Application.OnLoaded())
			// It's already realized when the page is navigated, but since the window is needed we can't wait. It's too late.
			dispatcher.Schedule(() =>
			{
				var manager = DataTransferManager.GetForCurrentView();
				manager.DataRequested += ShareSourceContractService_DataRequested;
			});
		}

		public IDisposable Register(Action<IShareSourceContractBuilder> builderHandler)
		{
			var subscriptions = new CompositeDisposable();
			var registration = new BuilderRegistration();

			// The builder is configured before Start subscribes to its IsEnabled, so the
			// subscription sees the configured observable.
			builderHandler(registration.Builder);

			_builders.Add(registration);

			registration.Start();

			if (_navController == null)
			{
				// Each Loaded switches the registration on until the next Unloaded, so a page that
				// is shown again is re-enabled. The view task must complete for any of this to
				// start.
				registration.Builder.ViewModelInstance.View
					.ToObservable() //waiting for UI========
					.SelectMany(view =>
						view.Loaded
							.Do(_ =>
							{
								if (_log.IsDebugEnabled)
								{
									_log.DebugFormat("Share source for {0} enabled.", registration.Builder.ViewModelInstance.GetType().FullName);
								}

								registration.IsActive = true;
							})
							.SelectMany(__ => view.Unloaded
								.Take(1)
								.Finally(() =>
								{
									if (_log.IsDebugEnabled)
									{
										_log.DebugFormat("Share source for {0} disabled.", registration.Builder.ViewModelInstance.GetType().FullName);
									}

									registration.IsActive = false;
								})
							)
					)
					.Subscribe(
						_ => { },
						e => _log.Error(e)
					)
					.DisposeWith(subscriptions);
			}
			else
			{
				// The registration is tied to the request current at registration time, so
				// Register must be called while its own page is the current one.
				registration.PageRequest = _navController.CurrentRequest;
			}

			// Disposing the returned handle removes the registration from the list and stops its
			// IsEnabled subscription and its view tracking.
			new Action(() =>
			{
				_builders.Remove(registration);
				registration.Dispose();
			})
				.ToDisposable()
				.DisposeWith(subscriptions);

			return subscriptions;
		}

		private void ShareSourceContractService_DataRequested(DataTransferManager sender, DataRequestedEventArgs args)
		{
			// With a navigation controller, only registrations made while the current page request
			// was active qualify; without one, only those whose view is between Loaded and
			// Unloaded. Either way the builder must also report enabled.
			var activeEnabledRegistrations = _builders
				.Where(b => _navController != null
					? b.PageRequest == _navController.CurrentRequest
					: b.IsActive)
				.Where(b =>
					b.IsEnabled)
				.ToArray();

			// Only the first registration in registration order is used; the rest are logged and
			// ignored.
			if (activeEnabledRegistrations.Length > 1)
			{
				_log.WarnFormat("There are two ShareSource available at this time (using the first): {0}", string.Join(", ", activeEnabledRegistrations.Select(r => r.Builder.ViewModelInstance.GetType().Name)));
			}

			if (activeEnabledRegistrations.Any())
			{
				try
				{
					// Synchronously prepare the async operation 
					// (other wise it's a fire and forget, that does not work on WP81)
					var deferral = args
						.Request.GetDeferral();

					// The handler returns before the data is built; the deferral taken above keeps
					// the share request open until Complete runs at the end of this scheduled
					// work. An exception from the package builder is logged; any other exception
					// thrown inside this lambda skips Complete, and the surrounding catch does not see it.
					_dispatcher.Schedule(
						async ct =>
						{
							var stopwatch = Stopwatch.StartNew();
							
							var builder = activeEnabledRegistrations.First().Builder;

							// Add async providers data
							foreach (var providerItem in builder.AsyncProviders)
							{
								var value = providerItem.Value;
								// Runs once per async provider, so the same "*.*" entry is added
								// as many times as there are providers.
								args.Request.Data.Properties.FileTypes.Add("*.*");

								args
									.Request.Data.SetDataProvider(
										providerItem.Key,
										async p => await BuildProviderHandler(value(ct), p)
									);
							}

							// Add async data
							if (builder.PackageBuilderAction == null)
							{
								this
									.Log()
									.Error(
										"Share has not been called when registering the share package. Share*** methods only set async data providers");

							}
							else
							{
								try
								{
									await
									builder.PackageBuilderAction(
										ct,
										new ShareDataPackage(
											args.Request.Data
										)
									);
								}
								catch (Exception e)
								{
									_log.Error(e);
								}
							}

							// Some assertions
							if (string.IsNullOrEmpty(args.Request.Data.Properties.Title))
							{
								this
									.Log()
									.Warn(
										"IShareDataPackage.SetTile() was not called. Title is necessary, the sharing will fail.");

								// Failing the request here replaces whatever was already put in
								// the package.
								args.Request.FailWithDisplayText("Title is necessary");
							}

							// Measures only the synchronous part and the package builder; async
							// provider data is not counted.
							if (stopwatch.Elapsed > TimeSpan.FromMilliseconds(200))
							{
								this
									.Log()
									.WarnFormat(
										"The share operation in {0} took more than 200ms, please use the *Provider directives for long deffered content.",
										builder.ViewModelInstance.GetType().Name);
							}

							deferral.Complete();
						}
					);
				}
				catch (Exception e)
				{
					_log.Error(e);
				}
			}
			else
			{
				// Nothing can share, so the first visible but disabled screen with a non-blank
				// text explains why. If none has one, the request is left untouched.
				var b = _builders
					.Where(_ =>
						(_navController != null
							? _.PageRequest == _navController.CurrentRequest
							: _.IsActive) &&
						!_.IsEnabled &&
						!string.IsNullOrWhiteSpace(_.Builder.InnactiveText))
					.FirstOrDefault();

				if (b != null)
				{
					args.Request.FailWithDisplayText(b.Builder.InnactiveText);
				}
			}
		}

#pragma warning disable 1998
		[SuppressMessage("velnenex.Usage", "NV0006:DisposeRxSubscriptions",
			Justification = "Fire and forget pattern")]
		private async Task BuildProviderHandler(
			Task<object> task,
			DataProviderRequest p)
		{
			// The deferral keeps the provider request open across the await; SetData must come
			// before Complete.
			var deferral = p.GetDeferral();

			try
			{
				object value = await task;
				p.SetData(value);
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
#pragma warning restore 1998

		private class BuilderRegistration : IDisposable
		{
			private readonly CompositeDisposable _subscriptions = new CompositeDisposable();

			public BuilderRegistration()
			{
				Builder = new ShareSourceContractBuilder();
			}

			public void Start()
			{
				Builder
					.IsEnabled
					.Subscribe(
						status => IsEnabled = status,
						e => this.Log().Error("IsEnabled observable failed", e)
					)
					.DisposeWith(_subscriptions);
			}

			public NavigationRequest PageRequest { get; set; }
			public ShareSourceContractBuilder Builder { get; private set; }

			public bool IsActive { get; set; }

			/// <summary>
			/// Stays false until the builder's IsEnabled observable first produces a value.
			/// </summary>
			public bool IsEnabled { get; private set; }

			public void Dispose()
			{
				_subscriptions.Dispose();
			}
		}
	}
}
