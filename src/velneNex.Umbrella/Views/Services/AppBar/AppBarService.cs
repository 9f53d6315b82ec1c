using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.WinRT.Utilities.Services.AppBar;

namespace velneNex.Umbrella.Views.Services.AppBar
{
    /// <summary>
    /// An implementation for an IAppBarService
    /// </summary>
    public class AppBarService : IAppBarService
    {
        /// <summary>
        /// Plain subjects keep no last value, so subscribers only see requests made after they
        /// subscribe.
        /// </summary>
        private readonly Subject<System.Reactive.Unit> _open = new Subject<System.Reactive.Unit>();
        private readonly Subject<System.Reactive.Unit> _closed = new Subject<System.Reactive.Unit>();

        /// <summary>
        /// Opens the app bar
        /// </summary>
        public void Open()
        {
            // This emits even when the bar is already open. Requests are never deduplicated.
            _open.OnNext(System.Reactive.Unit.Default);
        }

        /// <summary>
        /// Closes the app bar
        /// </summary>
        public void Close()
        {
            _closed.OnNext(System.Reactive.Unit.Default);
        }

        /// <summary>
        /// Observes the open status of the app bar
        /// </summary>
        /// <returns>Whether the app bar is open</returns>
        public IObservable<bool> ObserveIsOpen()
        {
            // There is no initial value, so nothing is emitted until the first Open or Close after
            // subscribing. Each Open yields true and each Close yields false.
            return _open.Select(_ => true).Merge(_closed.Select(_ => false), Schedulers.Default);
        }

        /// <summary>
        /// Observes when an open request has been made
        /// </summary>
        /// <returns>Observable of the request</returns>
        public IObservable<System.Reactive.Unit> ObserveOpenRequested()
        {
            // This is the same subject that feeds ObserveIsOpen, so one Open reaches both streams.
            return _open;
        }

        /// <summary>
        /// Observes when a close request has been made
        /// </summary>
        /// <returns>Observable of the request</returns>
        public IObservable<System.Reactive.Unit> ObserveCloseRequested()
        {
            return _closed;
        }
    }
}
