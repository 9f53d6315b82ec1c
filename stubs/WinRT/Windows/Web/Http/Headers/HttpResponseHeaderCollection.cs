// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Windows.Web.Http.Headers
{
	/// <summary>The headers of a response; Location is also seen as a URI.</summary>
	public sealed class HttpResponseHeaderCollection : IDictionary<string, string>
	{
		internal HttpResponseHeaderCollection()
		{
			Store = new HeaderStore();
		}

		/// <summary>The headers with all their values, as they are sent or were received.</summary>
		internal HeaderStore Store { get; }

		/// <summary>The Location header as a URI (relative as sent), or null.</summary>
		public Uri Location
		{
			get => Store.TryGetValue("Location", out var value) && Uri.TryCreate(value, UriKind.RelativeOrAbsolute, out var uri) ? uri : null;
			set
			{
				if (value == null) Store.Remove("Location");
				else Store["Location"] = value.OriginalString;
			}
		}

		public void Append(string name, string value) => Store.Append(name, value);

		public string this[string key] { get => Store[key]; set => Store[key] = value; }
		public ICollection<string> Keys => Store.Keys;
		public ICollection<string> Values => Store.Values;
		public int Count => Store.Count;
		public bool IsReadOnly => false;
		public void Add(string key, string value) => Store.Add(key, value);
		public void Add(KeyValuePair<string, string> item) => Store.Add(item);
		public bool Remove(string key) => Store.Remove(key);
		public bool Remove(KeyValuePair<string, string> item) => Store.Remove(item);
		public void Clear() => Store.Clear();
		public bool ContainsKey(string key) => Store.ContainsKey(key);
		public bool Contains(KeyValuePair<string, string> item) => Store.Contains(item);
		public bool TryGetValue(string key, out string value) => Store.TryGetValue(key, out value);
		public void CopyTo(KeyValuePair<string, string>[] array, int arrayIndex) => Store.CopyTo(array, arrayIndex);
		public IEnumerator<KeyValuePair<string, string>> GetEnumerator() => Store.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}
