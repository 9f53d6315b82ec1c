// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Windows.Web.Http.Headers
{
	/// <summary>The expectations of the Expect header, as a list that reads and writes the header.</summary>
	public sealed class HttpExpectationHeaderValueCollection : IList<HttpExpectationHeaderValue>
	{
		private readonly HeaderValueList<HttpExpectationHeaderValue> _items;

		internal HttpExpectationHeaderValueCollection(HeaderStore store)
		{
			_items = new HeaderValueList<HttpExpectationHeaderValue>(store, "Expect", s => HttpExpectationHeaderValue.TryParse(s, out var v) ? v : null);
		}

		public HttpExpectationHeaderValue this[int index] { get => _items[index]; set => _items[index] = value; }
		public int Count => _items.Count;
		public bool IsReadOnly => false;

		/// <summary>
		/// The platform class also has ParseAdd, which this stub leaves out.
		/// </summary>
		public bool TryParseAdd(string input)
		{
			if (!HttpExpectationHeaderValue.TryParse(input, out var value)) return false;
			_items.Add(value);
			return true;
		}

		public void Add(HttpExpectationHeaderValue item) => _items.Add(item);
		public void Insert(int index, HttpExpectationHeaderValue item) => _items.Insert(index, item);
		public void RemoveAt(int index) => _items.RemoveAt(index);
		public bool Remove(HttpExpectationHeaderValue item) => _items.Remove(item);
		public int IndexOf(HttpExpectationHeaderValue item) => _items.IndexOf(item);
		public void Clear() => _items.Clear();
		public bool Contains(HttpExpectationHeaderValue item) => _items.Contains(item);
		public void CopyTo(HttpExpectationHeaderValue[] array, int arrayIndex) => _items.CopyTo(array, arrayIndex);
		public IEnumerator<HttpExpectationHeaderValue> GetEnumerator() => _items.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

		public override string ToString() => string.Join(", ", (IEnumerable<HttpExpectationHeaderValue>)this);
	}
}
