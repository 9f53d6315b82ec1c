using System;
using System.Collections.Generic;
using System.Reactive.Disposables;

namespace velneNex.Umbrella.Extensions
{
	/// <summary>
	/// Helpers to tie a disposable to an owner, and to dispose without null checks.
	/// </summary>
	public static class DisposableExtensions
	{
		/// <summary>
		/// Adds the disposable to <paramref name="disposables"/>, so it is disposed with them, and
		/// returns it.
		/// </summary>
		public static T DisposeWith<T>(this T disposable, CompositeDisposable disposables)
			where T : IDisposable
		{
			if (disposables == null)
			{
				throw new ArgumentNullException(nameof(disposables));
			}

			disposables.Add(disposable);
			return disposable;
		}

		/// <summary>
		/// Adds <paramref name="disposable"/> to the collection, so it is disposed with it, and
		/// returns it.
		/// </summary>
		public static T DisposeWith<T>(this ICollection<IDisposable> disposables, T disposable)
			where T : IDisposable
		{
			if (disposables == null)
			{
				throw new ArgumentNullException(nameof(disposables));
			}

			disposables.Add(disposable);
			return disposable;
		}

		/// <summary>
		/// Adds an action that runs once when <paramref name="disposables"/> is disposed.
		/// </summary>
		public static void Add(this CompositeDisposable disposables, Action dispose)
		{
			if (disposables == null)
			{
				throw new ArgumentNullException(nameof(disposables));
			}

			disposables.Add(Disposable.Create(dispose));
		}

		/// <summary>
		/// Disposes the disposable when it is not null.
		/// </summary>
		public static void SafeDispose(this IDisposable disposable)
		{
			if (disposable != null)
			{
				disposable.Dispose();
			}
		}

		/// <summary>
		/// Disposes the object when it is disposable; returns whether it was.
		/// </summary>
		public static bool TryDispose(this object instance)
		{
			var disposable = instance as IDisposable;
			if (disposable == null)
			{
				return false;
			}

			disposable.Dispose();
			return true;
		}
	}
}
