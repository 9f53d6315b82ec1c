using System;
using System.Collections.Generic;

namespace velneNex.Umbrella.Equality
{
	/// <summary>
	/// An equality comparer built from functions.
	/// </summary>
	public class FuncEqualityComparer<T> : IEqualityComparer<T>
	{
		private readonly Func<T, T, bool> _equals;
		private readonly Func<T, int> _getHashCode;

		/// <summary>
		/// Compares with the given function. Without a hash function all items share one hash code,
		/// so hashed collections fall back to the equality function.
		/// </summary>
		public FuncEqualityComparer(Func<T, T, bool> equals, Func<T, int> getHashCode = null)
		{
			_equals = equals ?? throw new ArgumentNullException(nameof(equals));
			_getHashCode = getHashCode ?? (_ => 0);
		}

		/// <summary>
		/// Compares items by the key that the selector extracts, with the default comparer of the key.
		/// </summary>
		public static FuncEqualityComparer<T> Create<TKey>(Func<T, TKey> keySelector)
		{
			return Create(keySelector, EqualityComparer<TKey>.Default);
		}

		/// <summary>
		/// Compares items by the key that the selector extracts, with the given key comparer.
		/// </summary>
		public static FuncEqualityComparer<T> Create<TKey>(Func<T, TKey> keySelector, IEqualityComparer<TKey> keyComparer)
		{
			if (keySelector == null)
			{
				throw new ArgumentNullException(nameof(keySelector));
			}

			keyComparer = keyComparer ?? EqualityComparer<TKey>.Default;

			return new FuncEqualityComparer<T>(
				(x, y) => keyComparer.Equals(GetKey(x, keySelector), GetKey(y, keySelector)),
				item =>
				{
					var key = GetKey(item, keySelector);
					return key == null ? 0 : keyComparer.GetHashCode(key);
				});
		}

		public bool Equals(T x, T y)
		{
			return _equals(x, y);
		}

		public int GetHashCode(T obj)
		{
			return _getHashCode(obj);
		}

		private static TKey GetKey<TKey>(T item, Func<T, TKey> keySelector)
		{
			return item == null ? default(TKey) : keySelector(item);
		}
	}
}
