using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace velneNex.Umbrella
{
	/// <summary>
	/// Helpers to build functions, among them memoizing ones.
	/// </summary>
	public static class Funcs
	{
		/// <summary>
		/// Returns the given function; lets the compiler type a lambda.
		/// </summary>
		public static Func<TResult> Create<TResult>(Func<TResult> function)
		{
			return function;
		}

		/// <summary>
		/// Returns the given function; lets the compiler type a lambda or a method group.
		/// </summary>
		public static Func<TParam, TResult> Create<TParam, TResult>(Func<TParam, TResult> function)
		{
			return function;
		}

		/// <summary>
		/// Returns a function that computes one result per argument and then answers from its cache.
		/// It is safe to call from several threads; the function may run more than once for an
		/// argument when two threads ask for it at the same time, but one result is kept.
		/// </summary>
		public static Func<TParam, TResult> CreateMemoized<TParam, TResult>(Func<TParam, TResult> function)
		{
			if (function == null)
			{
				throw new ArgumentNullException(nameof(function));
			}

			var values = new ConcurrentDictionary<Key<TParam>, TResult>();

			return param => values.GetOrAdd(new Key<TParam>(param), k => function(k.Value));
		}

		/// <summary>
		/// Returns an asynchronous function whose first call starts the work and whose later calls
		/// (concurrent or not) share that same task, failures included. The work itself is not
		/// cancelled by a caller's token; each caller only stops waiting when its token is
		/// cancelled.
		/// </summary>
		public static FuncAsync<TResult> CreateAsyncMemoized<TResult>(FuncAsync<TResult> function)
		{
			if (function == null)
			{
				throw new ArgumentNullException(nameof(function));
			}

			var task = new Lazy<Task<TResult>>(() => function(CancellationToken.None), LazyThreadSafetyMode.ExecutionAndPublication);

			return ct => task.Value.WaitAsync(ct);
		}

		/// <summary>
		/// Returns an asynchronous function that shares one task per argument, as
		/// <see cref="CreateAsyncMemoized{TResult}(FuncAsync{TResult})"/> does for a single value.
		/// </summary>
		public static FuncAsync<TParam, TResult> CreateAsyncMemoized<TParam, TResult>(FuncAsync<TParam, TResult> function)
		{
			if (function == null)
			{
				throw new ArgumentNullException(nameof(function));
			}

			var tasks = new ConcurrentDictionary<Key<TParam>, Lazy<Task<TResult>>>();

			return (ct, param) => tasks
				.GetOrAdd(new Key<TParam>(param), key => new Lazy<Task<TResult>>(() => function(CancellationToken.None, key.Value), LazyThreadSafetyMode.ExecutionAndPublication))
				.Value
				.WaitAsync(ct);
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

			public override bool Equals(object obj) => obj is Key<T> other && Equals(other);

			public override int GetHashCode() => Value == null ? 0 : EqualityComparer<T>.Default.GetHashCode(Value);
		}
	}
}
