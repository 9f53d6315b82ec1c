using System;
using System.Threading;

namespace velneNex.Umbrella.Threading
{
	/// <summary>
	/// A re-entrant lock around a state. Readers and writers share one monitor, so a writer scope
	/// can be opened inside a reader scope of the same thread.
	/// </summary>
	public class SynchronizableLock<T> : ISynchronizableLock<T>
	{
		private readonly T _target;
		private readonly object _gate;

		public SynchronizableLock(T target, object gate = null)
		{
			_target = target;
			_gate = gate ?? new object();
		}

		public TResult Read<TResult>(Func<T, TResult> read)
		{
			lock (_gate)
			{
				return read(_target);
			}
		}

		public void Read(Action<T> read)
		{
			lock (_gate)
			{
				read(_target);
			}
		}

		public TResult Write<TResult>(Func<T, TResult> write)
		{
			lock (_gate)
			{
				return write(_target);
			}
		}

		public void Write(Action<T> write)
		{
			lock (_gate)
			{
				write(_target);
			}
		}

		public void Write(Func<T, bool> tryRead, Action<T> write)
		{
			lock (_gate)
			{
				if (!tryRead(_target))
				{
					write(_target);
				}
			}
		}

		public IDisposable CreateReaderScope()
		{
			return new Scope(_gate);
		}

		public IDisposable CreateWriterScope()
		{
			return new Scope(_gate);
		}

		/// <summary>
		/// Holds the monitor from its creation to its first disposal.
		/// </summary>
		private sealed class Scope : IDisposable
		{
			private object _gate;

			public Scope(object gate)
			{
				Monitor.Enter(gate);
				_gate = gate;
			}

			public void Dispose()
			{
				var gate = Interlocked.Exchange(ref _gate, null);
				if (gate != null)
				{
					Monitor.Exit(gate);
				}
			}
		}
	}
}
