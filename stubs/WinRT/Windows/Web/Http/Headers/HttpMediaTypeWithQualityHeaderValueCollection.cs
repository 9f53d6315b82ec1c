// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Windows.Web.Http.Headers
{
	/// <summary>The media types with quality of the Accept header, as a list that reads and writes the header.</summary>
	public sealed class HttpMediaTypeWithQualityHeaderValueCollection : IList<HttpMediaTypeWithQualityHeaderValue>
	{
		private readonly HeaderValueList<HttpMediaTypeWithQualityHeaderValue> _items;

		internal HttpMediaTypeWithQualityHeaderValueCollection(HeaderStore store)
		{
			_items = new HeaderValueList<HttpMediaTypeWithQualityHeaderValue>(store, "Accept", s => HttpMediaTypeWithQualityHeaderValue.TryParse(s, out var v) ? v : null);
		}

		public HttpMediaTypeWithQualityHeaderValue this[int index] { get => _items[index]; set => _items[index] = value; }
		public int Count => _items.Count;
		public bool IsReadOnly => false;

		/// <summary>
		/// The platform class also has ParseAdd and TryParseAdd; here entries come only through
		/// Add, Insert or the indexer.
		/// </summary>
		public void Add(HttpMediaTypeWithQualityHeaderValue item) => _items.Add(item);
		public void Insert(int index, HttpMediaTypeWithQualityHeaderValue item) => _items.Insert(index, item);
		public void RemoveAt(int index) => _items.RemoveAt(index);
		public bool Remove(HttpMediaTypeWithQualityHeaderValue item) => _items.Remove(item);
		public int IndexOf(HttpMediaTypeWithQualityHeaderValue item) => _items.IndexOf(item);
		public void Clear() => _items.Clear();
		public bool Contains(HttpMediaTypeWithQualityHeaderValue item) => _items.Contains(item);
		public void CopyTo(HttpMediaTypeWithQualityHeaderValue[] array, int arrayIndex) => _items.CopyTo(array, arrayIndex);
		public IEnumerator<HttpMediaTypeWithQualityHeaderValue> GetEnumerator() => _items.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

		public override string ToString() => string.Join(", ", (IEnumerable<HttpMediaTypeWithQualityHeaderValue>)this);
	}
}
