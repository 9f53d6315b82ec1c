using System;
using System.Collections.Generic;
using velneNex.Umbrella.Threading;

namespace velneNex.Umbrella.Extensions
{
	/// <summary>
	/// Extensions on dictionaries.
	/// </summary>
	public static class DictionaryExtensions
	{
		/// <summary>
		/// Returns the value of the key, or the default value when the key is missing.
		/// </summary>
		public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue = default(TValue))
		{
			TValue value;
			return dictionary.TryGetValue(key, out value) ? value : defaultValue;
		}

		/// <summary>
		/// Returns the value of the key, or the default value when the key is missing.
		/// </summary>
		/// <remarks>Declared for Dictionary itself so that the call is not ambiguous with the framework's
		/// own extension on read-only dictionaries.</remarks>
		public static TValue GetValueOrDefault<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue = default(TValue))
		{
			TValue value;
			return dictionary.TryGetValue(key, out value) ? value : defaultValue;
		}

		/// <summary>
		/// Removes the key and returns its value, or the default value when the key is missing.
		/// </summary>
		public static TValue GetValueOrDefaultAndRemove<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue = default(TValue))
		{
			TValue value;
			if (dictionary.TryGetValue(key, out value))
			{
				dictionary.Remove(key);
				return value;
			}

			return defaultValue;
		}

		/// <summary>
		/// Returns the value of the key; when it is missing, creates it with the factory and stores it.
		/// On a synchronized dictionary the lookup and the creation run under its lock.
		/// </summary>
		public static TValue FindOrCreate<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, Func<TValue> factory)
		{
			var synchronizable = dictionary as ISynchronizable<IDictionary<TKey, TValue>>;
			if (synchronizable != null)
			{
				return synchronizable.FindOrCreate(key, factory);
			}

			TValue value;
			if (!dictionary.TryGetValue(key, out value))
			{
				dictionary[key] = value = factory();
			}

			return value;
		}

		/// <summary>
		/// Returns the value of the key; when it is missing, creates it with the factory and stores it,
		/// all under the lock of the synchronized dictionary.
		/// </summary>
		public static TValue FindOrCreate<TKey, TValue>(this ISynchronizable<IDictionary<TKey, TValue>> synchronizable, TKey key, Func<TValue> factory)
		{
			TValue value = default(TValue);

			synchronizable.Lock.Write(
				d => d.TryGetValue(key, out value),
				d => d[key] = value = factory());

			return value;
		}

		/// <summary>
		/// Removes the given keys.
		/// </summary>
		public static void RemoveKeys<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, IEnumerable<TKey> keys)
		{
			foreach (var key in keys)
			{
				dictionary.Remove(key);
			}
		}

		/// <summary>
		/// Copies the entries of the source into the dictionary, replacing the values of keys it
		/// already has.
		/// </summary>
		public static IDictionary<TKey, TValue> Merge<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, IEnumerable<KeyValuePair<TKey, TValue>> source)
		{
			foreach (var pair in source)
			{
				dictionary[pair.Key] = pair.Value;
			}

			return dictionary;
		}
	}
}
