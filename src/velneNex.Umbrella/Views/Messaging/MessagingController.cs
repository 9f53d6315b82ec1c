/*
 * Lets a displayed view model end its own display: Complete and Cancel each push a signal onto a
 * subject that the messaging service turns into a Completed or Canceled result.
 */
using System;
using System.Reactive;
using System.Reactive.Subjects;
using velneNex.Umbrella.Services.Messaging;

namespace velneNex.Umbrella.Views.Messaging
{
    public class MessagingController : IMessagingController, IDisposable
    {
        private bool _isDisposed;
        internal readonly Subject<Unit> CompleteSubject = new Subject<Unit>();
        internal readonly Subject<Unit> CancelSubject = new Subject<Unit>();

        public void Complete()
        {
            CompleteSubject.OnNext(Unit.Default);
        }

        public void Cancel()
        {
            CancelSubject.OnNext(Unit.Default);
        }

        #region IDisposable
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public virtual void Dispose(bool disposing)
        {
            // Repeated calls are ignored, and the subjects are disposed only on explicit disposal,
            // not from the finalizer.
            if (_isDisposed)
            {
                return;
            }
            if (disposing)
            {
                CompleteSubject.Dispose();
                CancelSubject.Dispose();
            }
            _isDisposed = true;
        }

        ~MessagingController()
        {
            Dispose(false);
        }
        #endregion

    }
}
