/*
 * Wraps an ordinary dictionary and sends every write, both Add overloads included, through the
 * indexer setter. Adding a key that is already present therefore appends to its value instead of
 * throwing, while reads, removal and enumeration go straight to the inner dictionary.
 */
using System.Collections;
using System.Collections.Generic;

namespace velneNex.Umbrella.Collections
{
	/// <summary>
	/// A string dictionary where setting a key that already has a value appends the new value to
	/// the old one, with the separator in between, instead of replacing it.
	/// </summary>
	public class ConcatenatingDictionary : IDictionary<string, string>
	{
		private readonly Dictionary<string, string> _inner = new Dictionary<string, string>();
		private readonly char _separator;

		public ConcatenatingDictionary(char separator)
		{
			_separator = separator;
		}

		public string this[string key]
		{
			get { return _inner[key]; }
			set
			{
				string existing;
				// With separator ',', setting "a" and then "b" under one key stores "a,b". A null
				// written over "a" concatenates as empty text and gives "a,", while a null for a
				// new key is stored as null.
				_inner[key] = _inner.TryGetValue(key, out existing) ? existing + _separator + value : value;
			}
		}

		public ICollection<string> Keys => _inner.Keys;

		public ICollection<string> Values => _inner.Values;

		public int Count => _inner.Count;

		public bool IsReadOnly => false;

		/// <summary>
		/// Unlike Dictionary.Add, this never throws on a duplicate key; it concatenates instead.
		/// </summary>
		public void Add(string key, string value)
		{
			this[key] = value;
		}

		public void Add(KeyValuePair<string, string> item)
		{
			this[item.Key] = item.Value;
		}

		public void Clear()
		{
			_inner.Clear();
		}

		public bool Contains(KeyValuePair<string, string> item)
		{
			// Matches the key and the whole stored value, so once a second value has been appended
			// under a key, the pair first added for it is no longer found.
			return ((ICollection<KeyValuePair<string, string>>)_inner).Contains(item);
		}

		public bool ContainsKey(string key)
		{
			return _inner.ContainsKey(key);
		}

		public void CopyTo(KeyValuePair<string, string>[] array, int arrayIndex)
		{
			((ICollection<KeyValuePair<string, string>>)_inner).CopyTo(array, arrayIndex);
		}

		public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
		{
			return _inner.GetEnumerator();
		}

		public bool Remove(string key)
		{
			return _inner.Remove(key);
		}

		public bool Remove(KeyValuePair<string, string> item)
		{
			return ((ICollection<KeyValuePair<string, string>>)_inner).Remove(item);
		}

		public bool TryGetValue(string key, out string value)
		{
			return _inner.TryGetValue(key, out value);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
