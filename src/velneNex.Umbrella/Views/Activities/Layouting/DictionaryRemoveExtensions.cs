using System;
using System.Collections.Generic;
using System.Linq;

namespace velneNex.Umbrella.Views.Activities.Layouting
{
	/// <summary>
	/// Removal by predicate from the dictionaries of the layout stack items.
	/// </summary>
	internal static class DictionaryRemoveExtensions
	{
		/// <summary>
		/// Removes the entries that match the predicate, and gives how many were removed.
		/// </summary>
		public static int Remove<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, Func<KeyValuePair<TKey, TValue>, bool> predicate)
		{
			var toRemove = dictionary.Where(predicate).Select(kvp => kvp.Key).ToArray();

			foreach (var key in toRemove)
			{
				dictionary.Remove(key);
			}

			return toRemove.Length;
		}
	}
}
