using System;
using System.Reactive.Disposables;

namespace velneNex.Umbrella.Extensions
{
	/// <summary>
	/// Helpers on actions.
	/// </summary>
	public static class ActionExtensions
	{
		/// <summary>
		/// A disposable that runs the action once, on its first Dispose.
		/// </summary>
		public static IDisposable ToDisposable(this Action action)
		{
			if (action == null)
			{
				throw new ArgumentNullException(nameof(action));
			}

			return Disposable.Create(action);
		}

		/// <summary>
		/// Binds the first argument of the action.
		/// </summary>
		public static Action<T2> CurryFirst<T1, T2>(this Action<T1, T2> action, T1 first)
		{
			if (action == null)
			{
				throw new ArgumentNullException(nameof(action));
			}

			return second => action(first, second);
		}

		/// <summary>
		/// Binds the last argument of the asynchronous action.
		/// </summary>
		public static ActionAsync<T1> CurryLast<T1, T2>(this ActionAsync<T1, T2> action, T2 last)
		{
			if (action == null)
			{
				throw new ArgumentNullException(nameof(action));
			}

			return (ct, first) => action(ct, first, last);
		}
	}
}
