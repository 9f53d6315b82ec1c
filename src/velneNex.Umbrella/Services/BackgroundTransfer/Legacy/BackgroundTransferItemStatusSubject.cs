/*
 * Status stream for one transfer item that both receives and publishes BackgroundTransferState
 * values, backed by a ReplayOneSubject that uses Schedulers.Default. After Dispose, the inner
 * subject is null: OnNext, OnError and OnCompleted are silently dropped, and new subscribers get
 * an empty sequence that completes immediately.
 */
using System;
using System.Reactive.Subjects;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Observables;
using velneNex.Umbrella.Services.Contract.BackgroundTransfer.Legacy;
using velneNex.Umbrella.Concurrency;

namespace velneNex.Umbrella.Services.BackgroundTransfer.Legacy
{
    public class BackgroundTransferItemStatusSubject : IBackgroundTransferItemStatusObservable, ISubject<BackgroundTransferState>, IDisposable
    {
        private ReplayOneSubject<BackgroundTransferState> _subject;

        public BackgroundTransferItemStatusSubject(IBackgroundTransferItem item)
        {
	        Item = item;
			_subject = new ReplayOneSubject<BackgroundTransferState>(Schedulers.Default);
        }

        public IBackgroundTransferItem Item
        {
            get; 
			private set;
        }


        public void OnNext(BackgroundTransferState value)
        {
	        if (_subject != null)
	        {
		        _subject.OnNext(value);
	        }
        }

        public void OnError(Exception exception)
        {
	        if (_subject != null)
	        {
		        _subject.OnError(exception);
	        }
        }

        public void OnCompleted()
        {
	        if (_subject != null)
	        {
		        _subject.OnCompleted();
	        }
        }

        public IDisposable Subscribe(IObserver<BackgroundTransferState> observer)
        {
	        if (_subject != null)
	        {
		        return _subject.Subscribe(observer);
	        }
	        else
	        {
		        // Observable.Empty completes at once, so an observer attached after disposal sees
		        // OnCompleted and nothing else.
		        return System.Reactive.Linq.Observable.Empty<BackgroundTransferState>().Subscribe(observer);
	        }
        }

        /// <summary>
        /// Setting the field to null after disposing it is what the null checks in the other
        /// members rely on.
        /// </summary>
        public void Dispose()
        {
	        _subject.SafeDispose();
	        _subject = null;

        }

    }
}
