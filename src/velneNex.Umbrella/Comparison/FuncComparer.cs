using System;
using System.Collections.Generic;

namespace velneNex.Umbrella.Comparison
{
	/// <summary>
	/// Builds comparers from functions.
	/// </summary>
	public static class FuncComparer<T>
	{
		/// <summary>
		/// Orders items by the key that the selector extracts, with the default comparer of the key.
		/// </summary>
		public static IComparer<T> Create<TKey>(Func<T, TKey> keySelector)
		{
			if (keySelector == null)
			{
				throw new ArgumentNullException(nameof(keySelector));
			}

			var keyComparer = Comparer<TKey>.Default;

			return Comparer<T>.Create((x, y) => keyComparer.Compare(keySelector(x), keySelector(y)));
		}
	}
}
