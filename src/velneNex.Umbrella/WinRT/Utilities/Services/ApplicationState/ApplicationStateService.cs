/*
 * Relays app lifecycle events to Rx subscribers and tracks whether the internet is reachable. The
 * host calls each Push method from its own event handler, and that method forwards the arguments
 * into a matching subject. The paired property hands out that same subject as an observable. The
 * constructor starts a background subscription that re-checks connectivity on each network status
 * change and feeds the replaying network subject. Dispose tears down that subscription before
 * disposing the subjects.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using Windows.Networking.Connectivity;
using Windows.ApplicationModel.Activation;
using Windows.ApplicationModel;



namespace velneNex.Umbrella.WinRT.Utilities.Services.ApplicationState
{
	/// <summary>
	/// Each Push method and its property share one subject, so subscribers only see events pushed
	/// after they subscribe. Only the network subject replays a value.
	/// </summary>
	public class ApplicationStateService : IApplicationStateService, IDisposable
	{
		/// <summary>
		/// Owns the network-monitor subscription so that Dispose can stop it.
		/// </summary>
		private CompositeDisposable compositeDisposable = new CompositeDisposable();


		private readonly ISubject<IActivatedEventArgs> _activatedSubject = new Subject<IActivatedEventArgs>();
        private readonly ISubject<FileOpenPickerActivatedEventArgs> _fileOpenPickerActivatedSubject = new Subject<FileOpenPickerActivatedEventArgs>();
        private readonly ISubject<SearchActivatedEventArgs> _searchActivatedSubject = new Subject<SearchActivatedEventArgs>();
        private readonly ISubject<LaunchActivatedEventArgs> _launchedSubject = new Subject<LaunchActivatedEventArgs>();
        private readonly ISubject<CachedFileUpdaterActivatedEventArgs> _cachedFileUpdaterActivatedSubject = new Subject<CachedFileUpdaterActivatedEventArgs>();
        private readonly ISubject<FileActivatedEventArgs> _fileActivatedSubject = new Subject<FileActivatedEventArgs>();
        private readonly ISubject<FileSavePickerActivatedEventArgs> _fileSavePickerActivatedSubject = new Subject<FileSavePickerActivatedEventArgs>();
        private readonly ISubject<ShareTargetActivatedEventArgs> _shareTargetActivatedSubject = new Subject<ShareTargetActivatedEventArgs>();
        private readonly ISubject<SuspendingEventArgs> _suspendingSubject = new Subject<SuspendingEventArgs>();
        private readonly ISubject<Unit> _resumingSubject = new Subject<Unit>();
        /// <summary>
        /// Replays the latest connectivity value to each new subscriber and delivers it on
        /// Schedulers.Default rather than on the pushing thread.
        /// </summary>
        private readonly ISubject<bool> _networkStatusChangedWithValueSubject = new ReplaySubject<bool>(bufferSize: 1, scheduler: Schedulers.Default);

	/// <summary>
	/// Fed only by PushApplicationVisibility, where true means visible.
	/// </summary>
	private readonly ISubject<bool> _visibility = new Subject<bool>();

	public ApplicationStateService()
	{
		// Starting the monitor here means values begin flowing as soon as the service exists,
		// before anyone subscribes; the replay subject keeps the latest one.
		RegisterNetworkStatusChanged();
	}

	public void PushApplicationVisibility(bool isVisible)
	{
		_visibility.OnNext(isVisible);
	}

	public void PushActivated(IActivatedEventArgs args)
        {
            _activatedSubject.OnNext(args);
        }

        public void PushFileOpenPickerActivated(FileOpenPickerActivatedEventArgs args)
        {
            _fileOpenPickerActivatedSubject.OnNext(args);
        }

        public void PushSearchActivated(SearchActivatedEventArgs args)
        {
            _searchActivatedSubject.OnNext(args);
        }

        public void PushLaunched(LaunchActivatedEventArgs args)
        {
            _launchedSubject.OnNext(args);
        }

        public void PushCachedFileUpdaterActivated(CachedFileUpdaterActivatedEventArgs args)
        {
            _cachedFileUpdaterActivatedSubject.OnNext(args);
        }

        public void PushFileActivated(FileActivatedEventArgs args)
        {
            _fileActivatedSubject.OnNext(args);
        }

        public void PushFileSavePickerActivated(FileSavePickerActivatedEventArgs args)
        {
            _fileSavePickerActivatedSubject.OnNext(args);
        }

        public void PushShareTargetActivated(ShareTargetActivatedEventArgs args)
        {
            _shareTargetActivatedSubject.OnNext(args);
        }

        public void PushSuspending(SuspendingEventArgs args)
        {
            _suspendingSubject.OnNext(args);
        }

        public void PushResuming()
        {
            _resumingSubject.OnNext(Unit.Default);
        }

        public IObservable<bool> ApplicationVisibilityObservable
        {
            get { return _visibility; }
        }

        public IObservable<IActivatedEventArgs> ActivatedObservable
        {
            get { return _activatedSubject; }
        }

		public IObservable<FileOpenPickerActivatedEventArgs> FileOpenPickerActivatedObservable
        {
            get { return _fileOpenPickerActivatedSubject; }
        }

        public IObservable<SearchActivatedEventArgs> SearchActivatedObservable
	{
		get { return _searchActivatedSubject; }
	}

	public IObservable<LaunchActivatedEventArgs> LaunchedObservable
	{
		get { return _launchedSubject; }
	}

	public IObservable<CachedFileUpdaterActivatedEventArgs> CachedFileUpdaterActivatedObservable
        {
            get { return _cachedFileUpdaterActivatedSubject; }
        }

        public IObservable<FileActivatedEventArgs> FileActivatedObservable
        {
            get { return _fileActivatedSubject; }
        }

        public IObservable<FileSavePickerActivatedEventArgs> FileSavePickerActivatedObservable
        {
            get { return _fileSavePickerActivatedSubject; }
        }

        public IObservable<ShareTargetActivatedEventArgs> ShareTargetActivatedObservable
        {
            get { return _shareTargetActivatedSubject; }
        }

        public IObservable<SuspendingEventArgs> SuspendingObservable
        {
            get { return _suspendingSubject; }
        }

        public IObservable<Unit> ResumingObservable
        {
            get { return _resumingSubject; }
        }

        private void RegisterNetworkStatusChanged()
        {
            // The setup runs on Schedulers.Default, so the constructor returns without waiting for
            // the first check. Each status change triggers a fresh IsInternetAvailable check, and
            // an initial check is prepended so the subject gets a value without waiting for a
            // change. The empty error handler ends the chain quietly on failure, leaving the last
            // replayed value in place.
            Scheduler.Schedule(Schedulers.Default, () =>
                Observable.Defer(() =>
                    {
                        // Defer gives each subscription its own handler variable, so the remove
                        // delegate detaches exactly the handler that the add delegate attached.
                        NetworkStatusChangedEventHandler handler = null;
                        return Observable.FromEvent(
                            h =>
                            {
                                // The event's argument is dropped; only the fact that the status
                                // changed is passed on.
                                handler = _ => h();
                                NetworkInformation.NetworkStatusChanged += handler;
                            },
                            h => NetworkInformation.NetworkStatusChanged -= handler,
                            Scheduler.Immediate);
                    })
                    .SelectMany(_ => IsInternetAvailable())
                        .StartWith(IsInternetAvailable())
                            .Subscribe(e => _networkStatusChangedWithValueSubject.OnNext(e)
                                , e => { })
                                    .DisposeWith(compositeDisposable));
        }

	/// <summary>
	/// Races the connection-profile check against a three-second timer with Amb, and whichever
	/// sequence produces first is used. A check that answers within three seconds decides the
	/// value. A slower one is abandoned and the result is true, so a hung lookup reads as online.
	/// The check itself gives true only when the profile's connectivity level equals
	/// InternetAccess.
	/// </summary>
	private IAsyncValue<bool> IsInternetAvailable()
	{
		return Observable.Amb(
			AsyncValue.DeferredStart(() => NetworkInformation.GetInternetConnectionProfile().SelectOrDefault(profile => profile.GetNetworkConnectivityLevel() == NetworkConnectivityLevel.InternetAccess), Schedulers.Default),
			Observable.Timer(TimeSpan.FromSeconds(3), Schedulers.Default).Select(_ => true)).AsAsyncValue();

	}

        public IObservable<bool> NetworkStatusChangedValueObservable
        {
	    get { return _networkStatusChangedWithValueSubject; }
        }

        /// <summary>
        /// Stopping the network subscription first keeps further checks from pushing into subjects
        /// that are being disposed.
        /// </summary>
        public void Dispose()
        {
	    compositeDisposable.Dispose();
            _activatedSubject.TryDispose();
            _fileOpenPickerActivatedSubject.TryDispose();
            _searchActivatedSubject.TryDispose();
            _launchedSubject.TryDispose();
            _cachedFileUpdaterActivatedSubject.TryDispose();
            _fileActivatedSubject.TryDispose();
            _fileSavePickerActivatedSubject.TryDispose();
            _shareTargetActivatedSubject.TryDispose();
            _suspendingSubject.TryDispose();
            _resumingSubject.TryDispose();
            _networkStatusChangedWithValueSubject.TryDispose();
            _visibility.TryDispose();
            GC.SuppressFinalize(this);
        }
    }

}
