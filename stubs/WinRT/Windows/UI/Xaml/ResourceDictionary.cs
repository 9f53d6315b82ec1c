// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Windows.UI.Xaml
{
	/// <summary>A dictionary of resources, with merged dictionaries looked up after its own entries.</summary>
	public class ResourceDictionary : DependencyObject, IDictionary<object, object>
	{
		private readonly Dictionary<object, object> _entries = new Dictionary<object, object>();

		public ResourceDictionary()
		{
		}

		public IList<ResourceDictionary> MergedDictionaries { get; } = new List<ResourceDictionary>();

		/// <summary>
		/// Setting Source loads nothing in this stub. The Windows Runtime fills the dictionary from
		/// the XAML at that address.
		/// </summary>
		public Uri Source { get; set; }

		public object this[object key]
		{
			get
			{
				if (TryGetValue(key, out var value)) return value;
				throw new KeyNotFoundException("No resource with the key '" + key + "'.");
			}
			set => _entries[key] = value;
		}

		public ICollection<object> Keys => _entries.Keys;

		public ICollection<object> Values => _entries.Values;

		public int Count => _entries.Count;

		public bool IsReadOnly => false;

		public void Add(object key, object value) => _entries.Add(key, value);

		public void Add(KeyValuePair<object, object> item) => _entries.Add(item.Key, item.Value);

		public bool ContainsKey(object key)
		{
			if (_entries.ContainsKey(key)) return true;
			foreach (var merged in MergedDictionaries)
			{
				if (merged.ContainsKey(key)) return true;
			}
			return false;
		}

		public bool Contains(KeyValuePair<object, object> item) => ((ICollection<KeyValuePair<object, object>>)_entries).Contains(item);

		/// <summary>
		/// The lookup covers only the dictionary's own entries, then its merged dictionaries from
		/// last to first. The Windows Runtime also searches ThemeDictionaries, which this stub
		/// lacks.
		/// </summary>
		public bool TryGetValue(object key, out object value)
		{
			if (_entries.TryGetValue(key, out value)) return true;
			for (var i = MergedDictionaries.Count - 1; i >= 0; i--)
			{
				if (MergedDictionaries[i].TryGetValue(key, out value)) return true;
			}
			value = null;
			return false;
		}

		public bool Remove(object key) => _entries.Remove(key);

		public bool Remove(KeyValuePair<object, object> item) => ((ICollection<KeyValuePair<object, object>>)_entries).Remove(item);

		public void Clear() => _entries.Clear();

		public void CopyTo(KeyValuePair<object, object>[] array, int arrayIndex) => ((ICollection<KeyValuePair<object, object>>)_entries).CopyTo(array, arrayIndex);

		public IEnumerator<KeyValuePair<object, object>> GetEnumerator() => _entries.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}
