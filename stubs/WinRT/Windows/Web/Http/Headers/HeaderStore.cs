// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Windows.Web.Http.Headers
{
	/// <summary>
	/// Header names (case-insensitive, in the order added) with their values; seen as a dictionary, a header with
	/// several values reads as the values joined by ", ".
	/// </summary>
	internal sealed class HeaderStore : IDictionary<string, string>
	{
		private readonly List<KeyValuePair<string, List<string>>> _headers = new List<KeyValuePair<string, List<string>>>();

		public IEnumerable<KeyValuePair<string, IReadOnlyList<string>>> Raw
			=> _headers.Select(h => new KeyValuePair<string, IReadOnlyList<string>>(h.Key, h.Value));

		public IReadOnlyList<string> GetValues(string name)
		{
			var index = IndexOf(name);
			return index < 0 ? (IReadOnlyList<string>)Array.Empty<string>() : _headers[index].Value;
		}

		public void SetValues(string name, IEnumerable<string> values)
		{
			var list = values.ToList();
			var index = IndexOf(name);
			if (list.Count == 0)
			{
				if (index >= 0) _headers.RemoveAt(index);
			}
			else if (index >= 0)
			{
				_headers[index] = new KeyValuePair<string, List<string>>(_headers[index].Key, list);
			}
			else
			{
				_headers.Add(new KeyValuePair<string, List<string>>(name, list));
			}
		}

		public void Append(string name, string value)
		{
			if (string.IsNullOrWhiteSpace(name)) throw new ArgumentException("The header name cannot be empty.", nameof(name));
			var index = IndexOf(name);
			if (index >= 0) _headers[index].Value.Add(value ?? string.Empty);
			else _headers.Add(new KeyValuePair<string, List<string>>(name, new List<string> { value ?? string.Empty }));
		}

		public bool TryAppend(string name, string value)
		{
			if (string.IsNullOrWhiteSpace(name) || name.Any(c => c <= ' ' || c == ':' || c > '~')) return false;
			if (value != null && value.Any(c => c == '\r' || c == '\n')) return false;
			Append(name, value);
			return true;
		}

		private int IndexOf(string name)
		{
			if (name == null) throw new ArgumentNullException(nameof(name));
			return _headers.FindIndex(h => string.Equals(h.Key, name, StringComparison.OrdinalIgnoreCase));
		}

		// ---- IDictionary<string, string> ----

		public string this[string key]
		{
			get
			{
				var index = IndexOf(key);
				if (index < 0) throw new KeyNotFoundException("No header named " + key);
				return string.Join(", ", _headers[index].Value);
			}
			set => SetValues(key, new[] { value ?? string.Empty });
		}

		public ICollection<string> Keys => _headers.Select(h => h.Key).ToList();
		public ICollection<string> Values => _headers.Select(h => string.Join(", ", h.Value)).ToList();
		public int Count => _headers.Count;
		public bool IsReadOnly => false;

		public void Add(string key, string value)
		{
			if (IndexOf(key) >= 0) throw new ArgumentException("The header is already present: " + key, nameof(key));
			Append(key, value);
		}

		public void Add(KeyValuePair<string, string> item) => Add(item.Key, item.Value);

		public bool Remove(string key)
		{
			var index = IndexOf(key);
			if (index < 0) return false;
			_headers.RemoveAt(index);
			return true;
		}

		public bool Remove(KeyValuePair<string, string> item) => Contains(item) && Remove(item.Key);
		public void Clear() => _headers.Clear();
		public bool ContainsKey(string key) => IndexOf(key) >= 0;
		public bool Contains(KeyValuePair<string, string> item) => TryGetValue(item.Key, out var value) && value == item.Value;

		public bool TryGetValue(string key, out string value)
		{
			var index = IndexOf(key);
			value = index < 0 ? null : string.Join(", ", _headers[index].Value);
			return index >= 0;
		}

		public void CopyTo(KeyValuePair<string, string>[] array, int arrayIndex) => Pairs().ToList().CopyTo(array, arrayIndex);
		public IEnumerator<KeyValuePair<string, string>> GetEnumerator() => Pairs().GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

		private IEnumerable<KeyValuePair<string, string>> Pairs()
			=> _headers.Select(h => new KeyValuePair<string, string>(h.Key, string.Join(", ", h.Value))).ToList();

		/// <summary>Splits header values at the commas that separate list items (not inside quotes).</summary>
		public static IEnumerable<string> SplitList(IEnumerable<string> values)
		{
			foreach (var value in values)
			{
				var quoted = false;
				var start = 0;
				for (var i = 0; i < value.Length; i++)
				{
					if (value[i] == '"') quoted = !quoted;
					else if (value[i] == ',' && !quoted)
					{
						var item = value.Substring(start, i - start).Trim();
						if (item.Length > 0) yield return item;
						start = i + 1;
					}
				}
				var last = value.Substring(start).Trim();
				if (last.Length > 0) yield return last;
			}
		}
	}
}
