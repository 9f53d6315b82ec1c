using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace velneNex.Umbrella.Extensions
{
	/// <summary>
	/// Memoization, currying and serialization of functions.
	/// </summary>
	public static class FuncExtensions
	{
		/// <summary>
		/// Runs the function once, on first call, and returns that result afterwards. Concurrent
		/// first calls may run it more than once; one result is kept.
		/// </summary>
		public static Func<TResult> AsMemoized<TResult>(this Func<TResult> func)
		{
			if (func == null)
			{
				throw new ArgumentNullException(nameof(func));
			}

			var holder = (System.Tuple<TResult>)null;
			return () =>
			{
				var current = Volatile.Read(ref holder);
				if (current == null)
				{
					Interlocked.CompareExchange(ref holder, System.Tuple.Create(func()), null);
					current = Volatile.Read(ref holder);
				}

				return current.Item1;
			};
		}

		/// <summary>
		/// Runs the function once per argument and returns that result afterwards. Concurrent first
		/// calls for one argument may run it more than once; one result is kept.
		/// </summary>
		public static Func<T, TResult> AsMemoized<T, TResult>(this Func<T, TResult> func)
		{
			if (func == null)
			{
				throw new ArgumentNullException(nameof(func));
			}

			var cache = new ConcurrentDictionary<Key<T>, TResult>();
			return arg => cache.GetOrAdd(new Key<T>(arg), key => func(key.Value));
		}

		/// <summary>
		/// Runs the function exactly once per argument, under a lock, and returns that result
		/// afterwards.
		/// </summary>
		public static Func<T, TResult> AsLockedMemoized<T, TResult>(this Func<T, TResult> func)
		{
			if (func == null)
			{
				throw new ArgumentNullException(nameof(func));
			}

			var cache = new Dictionary<Key<T>, TResult>();
			return arg =>
			{
				var key = new Key<T>(arg);
				lock (cache)
				{
					TResult result;
					if (!cache.TryGetValue(key, out result))
					{
						result = func(arg);
						cache.Add(key, result);
					}

					return result;
				}
			};
		}

		/// <summary>
		/// Runs the function exactly once per pair of arguments, under a lock, and returns that
		/// result afterwards.
		/// </summary>
		public static Func<T1, T2, TResult> AsLockedMemoized<T1, T2, TResult>(this Func<T1, T2, TResult> func)
		{
			if (func == null)
			{
				throw new ArgumentNullException(nameof(func));
			}

			var memoized = new Func<System.Tuple<T1, T2>, TResult>(args => func(args.Item1, args.Item2)).AsLockedMemoized();
			return (arg1, arg2) => memoized(System.Tuple.Create(arg1, arg2));
		}

		/// <summary>
		/// Binds the argument of the function.
		/// </summary>
		public static Func<TResult> Curry<T, TResult>(this Func<T, TResult> func, T arg)
		{
			if (func == null)
			{
				throw new ArgumentNullException(nameof(func));
			}

			return () => func(arg);
		}

		/// <summary>
		/// Serializes the invocations: a call waits until the previous ones have completed.
		/// </summary>
		public static FuncAsync<T, TResult> LockInvocation<T, TResult>(this FuncAsync<T, TResult> func)
		{
			if (func == null)
			{
				throw new ArgumentNullException(nameof(func));
			}

			var gate = new SemaphoreSlim(1, 1);
			return async (ct, arg) =>
			{
				await gate.WaitAsync(ct);
				try
				{
					return await func(ct, arg);
				}
				finally
				{
					gate.Release();
				}
			};
		}

		/// <summary>
		/// A dictionary key that also accepts null.
		/// </summary>
		private struct Key<T> : IEquatable<Key<T>>
		{
			public Key(T value)
			{
				Value = value;
			}

			public T Value { get; }

			public bool Equals(Key<T> other) => EqualityComparer<T>.Default.Equals(Value, other.Value);

			public override bool Equals(object obj) => obj is Key<T> && Equals((Key<T>)obj);

			public override int GetHashCode() => Value == null ? 0 : EqualityComparer<T>.Default.GetHashCode(Value);
		}
	}
}
