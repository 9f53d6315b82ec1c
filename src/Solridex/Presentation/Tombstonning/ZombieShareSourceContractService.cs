using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Patterns.Persistence;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.WinRT.Utilities.Services.Share;
using Windows.ApplicationModel.Activation;

namespace Solridex.Presentation.Tombstonning
{
    /// <summary>
    /// A decorator over a <see cref="IShareSourceContractService"/> that saves the current view activity
    /// when content is shared, and then instantiates it back on <see cref="TryRestore"/> if the app was
    /// terminated in the meantime.
    /// </summary>
    /// <remarks>
    /// The restore scenario is as follows:
    /// 1. Start the target share activity as usual
    /// 2. Once the shared action has been called, prepare all the share parameters for tombstonning
    /// 3. Once the app has been terminated (will happen when notification is displayed)
    /// 4. TryRestore will simply get back all the parameters and start the saved activity
    /// 
    /// This tombstonned activity can be killed safely within 10 minutes, after that time
    /// it won't be restored anymore.
    /// </remarks>
    public class ZombieShareSourceContractService : IShareSourceContractService, IDisposable
    {
        /// <summary>
        /// Saved state older than this, measured from KilledOn with the dispatcher clock, is
        /// ignored on restore.
        /// </summary>
        private static readonly TimeSpan _corpseDecompositionDuration = TimeSpan.FromMinutes(10);
        /// <summary>
        /// Static, so a removal scheduled by one instance is cancelled when any instance saves or
        /// removes state.
        /// </summary>
        private static readonly SerialDisposable _desecrator = new SerialDisposable();

        private readonly IShareSourceContractService _inner;
        private readonly ZombieActivitiesController _controller;
        private readonly IObjectSerializer _parametersSerializer;
        private readonly IDataPersister<ZombieActivity> _tomb;
        private readonly IScheduler _dispatcher;
        private readonly IScheduler _backgroundScheduler;

        public ZombieShareSourceContractService(IShareSourceContractService inner, ZombieActivitiesController controller, IObjectSerializer parametersSerializer, IDataPersister<ZombieActivity> requestPersister, IScheduler dispatcher, IScheduler backgroundScheduler)
        {
            _inner = inner;
            _controller = controller;
            _parametersSerializer = parametersSerializer;
            _tomb = requestPersister;
            _dispatcher = dispatcher;
            _backgroundScheduler = backgroundScheduler;
        }

        /// <summary>
        /// Returns true only when a saved activity was restarted; every failure is logged and
        /// reported as false.
        /// </summary>
        public async Task<bool> TryRestore(CancellationToken ct, IActivatedEventArgs launchEventArgs)
        {
            try
            {
                // A saved activity is reused only after termination, not after a normal launch or
                // a resume.
                if (launchEventArgs.PreviousExecutionState == ApplicationExecutionState.Terminated)
                {
                    var zombie = await _tomb.SafeLoad(ct);
                    // Restores only when KilledOn is less than ten minutes ago; an older or
                    // missing save falls through to false.
                    if (zombie != null
                        && (_dispatcher.Now - zombie.KilledOn) < _corpseDecompositionDuration)
                    {
                        var request = Resurect(zombie);

                        // Warning: This call will not wait for navigation to be effectively performed
                        await _controller.Start(ct, request);

                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                this.Log().Error("Failed to restore", e);
            }

            return false;
        }

        public IDisposable Register(Action<IShareSourceContractBuilder> builder)
        {
            var disposables = new CompositeDisposable();

            // Disposing the registration schedules removal of the saved state on the background
            // scheduler.
            new DisposableAction(DesecrateThomb)
                .DisposeWith(disposables);

            var localDesecrator = new SerialDisposable()
                .DisposeWith(disposables);

            _inner
                .Register(b =>
                {
                    builder(b);

                    // The original packaging action is wrapped so the state is saved after it
                    // runs.
                    var share = b.PackageBuilderAction;
                    if (share == null)
                    {
                        this.Log().Error("PackageBuilderAction was not set, cannot inject tombstonning support.");
                    }
                    else
                    {
                        b.PackageBuilderAction = async (ct, data) =>
                        {
                            // Warning: This call will not wait for the internal delegate action to be called,
                            //			which means we may clear the in-memory memento before actually saving this
                            //			package data within the WinRT's ApplicationDataContainer.  

                            await share(ct, data);

                            try
                            {
                                // As soon as we get back, let's call the share action
                                // Note: this implies that the packaging action is supposed to be actually 
                                //		 called during this call.
                                var current = await _controller.GetAndObserveStack().FirstAsync(ct);
                                // Only the top active activity (the last: the stack lists the
                                // bottom first) is saved; if no request is found, an earlier save
                                // is removed instead.
                                var request = current
                                    .Actives
                                    .LastOrDefault()
                                    .SelectOrDefault(_controller.FindRequest);

                                if (request == null)
                                {
                                    await DesecrateThomb(ct); // Remove any previous share 
                                }
                                else
                                {
                                    await Bury(ct, request);
                                    // Once saved, the next window activation removes the state,
                                    // since the app was not terminated.
                                    localDesecrator.Disposable = AutoDesecrateThomb();
                                }
                            }
                            catch (Exception e)
                            {
                                this.Log().Error("Failed to bury current request before share", e);
                            }
                        };
                    }
                })
                .DisposeWith(disposables);

            return disposables;
        }

        /// <summary>
        /// Cancels any pending scheduled removal first, so it cannot delete the state being saved.
        /// </summary>
        private async Task Bury(CancellationToken ct, ViewActivityRequest request)
        {
            _desecrator.Disposable = null;

            await _tomb.Save(ct, PrepareForResurection(request));
        }

        /// <summary>
        /// Clearing the serial disposable afterwards disposes any scheduled removal, which now has
        /// nothing left to do.
        /// </summary>
        private async Task DesecrateThomb(CancellationToken ct)
        {
            await _tomb.Remove(ct);

            _desecrator.Disposable = null;
        }
        /// <summary>
        /// Each call replaces and disposes any removal still pending, so only the latest one runs.
        /// </summary>
        private void DesecrateThomb()
        {
            _desecrator.Disposable = _backgroundScheduler.ScheduleTask((ct, _) => DesecrateThomb(ct));
        }

        private IDisposable AutoDesecrateThomb()
        {
            return Observable
                .FromEventPattern<Windows.UI.Xaml.WindowActivatedEventHandler, Windows.UI.Core.WindowActivatedEventArgs>(
                    h => Windows.UI.Xaml.Window.Current.Activated += h,
                    h => Windows.UI.Xaml.Window.Current.Activated -= h,
                    _dispatcher)
                .Skip(1) // Skip first event (activation fired on app launch)
                .FirstAsync()
                .Do(_ => DesecrateThomb())
                .Subscribe(
                    _ => this.Log().Error("Window was re-activated after a share, thomb was ransacked."),
                    e => this.Log().Error("Auto clear subscription failed", e)
                );
        }

        private ZombieActivity PrepareForResurection(ViewActivityRequest request)
        {
            return new ZombieActivity()
            {
                KilledOn = _dispatcher.Now,

                Activity = request.Activity,
                Parameters = request
                    .Parameters
                    .Select(PrepareForResurection)
                    .ToArray()
            };
        }

        /// <summary>
        /// A null value is saved with HasValue false and no Type, because its type cannot be taken
        /// from null.
        /// </summary>
        private ZombieActivityParameter PrepareForResurection(KeyValuePair<string, object> parameter)
        {
            var param = new ZombieActivityParameter()
            {
                Name = parameter.Key,
                Type = parameter.Value?.GetType().FullName,
                HasValue = parameter.Value != null
            };

            if (parameter.Value != null)
            {
                param.Value = _parametersSerializer.ToString(parameter.Value);
            }

            return param;
        }

        /// <summary>
        /// ToDictionary throws on duplicate names; TryRestore catches that and returns false.
        /// </summary>
        private ViewActivityRequest Resurect(ZombieActivity zombie)
        {
            return new ViewActivityRequest(zombie.Activity, zombie
                .Parameters
                .Select(Resurect)
                .ToDictionary(kvp => kvp.Key, kvp => kvp.Value));
        }
        private KeyValuePair<string, object> Resurect(ZombieActivityParameter zombie)
        {
            if (zombie.HasValue)
            {
                // Throws if the saved type name cannot be resolved, which makes TryRestore return
                // false.
                var type = Type.GetType(zombie.Type, throwOnError: true);
                var value = _parametersSerializer.FromString(zombie.Value, type);

                return new KeyValuePair<string, object>(zombie.Name, value);
            }

            // Parameters saved without a value are restored as null under the same name.
            return new KeyValuePair<string, object>(zombie.Name, null);
        }

        /// <summary>
        /// Disposes the static serial disposable shared by all instances; any removal it holds is
        /// disposed with it.
        /// </summary>
        public void Dispose()
        {
            _desecrator.Dispose();
        }
    }
}
