using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Subjects;

namespace velneNex.Umbrella.Presentation.Activities.Prerequisites
{
	/// <summary>
	/// Combines a changing set of sources: it sends the latest value of every source added (and
	/// not yet removed) that has produced one, each time one of them changes or a source is
	/// added or removed. With no source it sends an empty array.
	/// </summary>
	public sealed class ObservableCombiner<T> : IObservable<T[]>, IDisposable
	{
		private readonly object _gate = new object();
		private readonly List<Entry> _entries = new List<Entry>();
		private readonly ISubject<T[]> _subject;
		private readonly CompositeDisposable _subscriptions = new CompositeDisposable();
		private bool _isDisposed;

		private ObservableCombiner(ISubject<T[]> subject)
		{
			_subject = subject;
			_subject.OnNext(new T[0]);
		}

		/// <summary>
		/// A combiner that replays the latest combination to each new subscriber, on the given
		/// scheduler.
		/// </summary>
		public static ObservableCombiner<T> CreateWithReplay(IScheduler scheduler)
		{
			return new ObservableCombiner<T>(new ReplaySubject<T[]>(1, scheduler));
		}

		/// <summary>
		/// Adds a source to the set; disposing the returned value removes it.
		/// </summary>
		public IDisposable Add(IObservable<T> source)
		{
			var entry = new Entry();

			lock (_gate)
			{
				if (_isDisposed)
				{
					return Disposable.Empty;
				}

				_entries.Add(entry);
			}

			var subscription = new SingleAssignmentDisposable();
			var registration = new CompositeDisposable(
				subscription,
				Disposable.Create(() => Remove(entry)));

			_subscriptions.Add(registration);

			subscription.Disposable = source.Subscribe(
				value =>
				{
					lock (_gate)
					{
						entry.HasValue = true;
						entry.Value = value;
					}
					Publish();
				},
				// A source that fails or ends keeps its last value in the set until it is removed.
				e => { },
				() => { });

			return Disposable.Create(() => _subscriptions.Remove(registration));
		}

		private void Remove(Entry entry)
		{
			bool removed;
			lock (_gate)
			{
				removed = _entries.Remove(entry);
			}

			if (removed && entry.HasValue)
			{
				Publish();
			}
		}

		private void Publish()
		{
			T[] values;
			lock (_gate)
			{
				if (_isDisposed)
				{
					return;
				}

				values = _entries.Where(e => e.HasValue).Select(e => e.Value).ToArray();

				// Sent under the lock, so the combinations are sent in the order they were made.
				_subject.OnNext(values);
			}
		}

		public IDisposable Subscribe(IObserver<T[]> observer)
		{
			return _subject.Subscribe(observer);
		}

		public void Dispose()
		{
			lock (_gate)
			{
				if (_isDisposed)
				{
					return;
				}
				_isDisposed = true;
				_entries.Clear();
			}

			_subscriptions.Dispose();
			_subject.OnCompleted();
		}

		private sealed class Entry
		{
			public bool HasValue;
			public T Value;
		}
	}
}
