using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;

namespace velneNex.Umbrella.Patterns.Persistence
{
	/// <summary>
	/// Wraps an <see cref="IDataPersister{T}"/> so that the stored value can be observed:
	/// <see cref="GetAndObserve"/> gives the current value, then each value loaded, saved,
	/// updated or removed (default(T)) through this decorator.
	/// </summary>
	public class ObservableDataPersisterDecorator<T> : IDataPersister<T>, IDisposable
	{
		private readonly IDataPersister<T> _inner;
		private readonly SemaphoreSlim _gate = new SemaphoreSlim(1, 1);
		private readonly object _publishLock = new object();
		private BehaviorSubject<T> _subject;
		private long _version;
		private long _publishedVersion;

		public ObservableDataPersisterDecorator(IDataPersister<T> inner)
		{
			if (inner == null)
			{
				throw new ArgumentNullException("inner");
			}

			_inner = inner;
		}

		/// <summary>
		/// The value currently stored, then every change made through this decorator. The store
		/// is read on the first subscription only.
		/// </summary>
		public IObservable<T> GetAndObserve()
		{
			return Observable
				.FromAsync(EnsureLoaded)
				.SelectMany(subject => subject);
		}

		public Task<T> Load(CancellationToken ct)
		{
			return Run(ct, () => _inner.Load(ct));
		}

		public Task Save(CancellationToken ct, T data)
		{
			return Run(ct, async () =>
			{
				await _inner.Save(ct, data);
				return data;
			});
		}

		public Task Remove(CancellationToken ct)
		{
			return Run(ct, async () =>
			{
				await _inner.Remove(ct);
				return default(T);
			});
		}

		public Task<T> Update(CancellationToken ct, DataPersisterUpdaterWithContext<T> updater)
		{
			return Run(ct, () => _inner.Update(ct, updater));
		}

		public Task<T> Update(CancellationToken ct, DataPersisterAsyncUpdaterWithContext<T> asyncUpdater)
		{
			return Run(ct, () => _inner.Update(ct, asyncUpdater));
		}

		public void Dispose()
		{
			lock (_publishLock)
			{
				if (_subject != null)
				{
					_subject.OnCompleted();
					_subject.Dispose();
				}
			}
		}

		private async Task<BehaviorSubject<T>> EnsureLoaded(CancellationToken ct)
		{
			if (_subject == null)
			{
				await Load(ct);
			}

			return _subject;
		}

		/// <summary>
		/// Runs one operation on the store at a time and publishes the value it leaves stored.
		/// The value is published out of the gate (an observer may call back into this decorator),
		/// and a value older than one already published is dropped.
		/// </summary>
		private async Task<T> Run(CancellationToken ct, Func<Task<T>> operation)
		{
			T value;
			long version;
			await _gate.WaitAsync(ct);
			try
			{
				value = await operation();
				version = ++_version;
			}
			finally
			{
				_gate.Release();
			}

			lock (_publishLock)
			{
				if (_subject == null)
				{
					_subject = new BehaviorSubject<T>(value);
					_publishedVersion = version;
				}
				else if (version > _publishedVersion)
				{
					_publishedVersion = version;
					_subject.OnNext(value);
				}
			}

			return value;
		}
	}
}
