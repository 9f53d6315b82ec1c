using System;
using System.Threading;

namespace velneNex.Umbrella.Disposables
{
	/// <summary>
	/// Shares one resource between several users: the first <see cref="CreateDisposable"/> creates
	/// it with the factory, each call returns a handle, and the resource is disposed when the last
	/// handle is. A later call creates a new resource.
	/// </summary>
	public class MultipleRefCountDisposableFactory<T>
		where T : IDisposable
	{
		private readonly object _gate = new object();
		private readonly Func<T> _factory;
		private T _resource;
		private int _count;

		public MultipleRefCountDisposableFactory(Func<T> factory)
		{
			_factory = factory ?? throw new ArgumentNullException(nameof(factory));
		}

		/// <summary>
		/// Returns a handle on the shared resource, creating the resource when there is none.
		/// </summary>
		public IDisposable CreateDisposable()
		{
			lock (_gate)
			{
				if (_count == 0)
				{
					_resource = _factory();
				}

				_count++;
			}

			return new Handle(this);
		}

		private void Release()
		{
			T toDispose = default(T);

			lock (_gate)
			{
				if (--_count == 0)
				{
					toDispose = _resource;
					_resource = default(T);
				}
			}

			toDispose?.Dispose();
		}

		private sealed class Handle : IDisposable
		{
			private MultipleRefCountDisposableFactory<T> _owner;

			public Handle(MultipleRefCountDisposableFactory<T> owner)
			{
				_owner = owner;
			}

			public void Dispose()
			{
				Interlocked.Exchange(ref _owner, null)?.Release();
			}
		}
	}
}
