// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Windows.Web.Http.Headers
{
	/// <summary>
	/// The parsed values of one header, as a list that reads and writes the header itself
	/// (base of the typed header value collections).
	/// </summary>
	internal sealed class HeaderValueList<T> : IList<T> where T : class
	{
		private readonly HeaderStore _store;
		private readonly string _name;
		private readonly Func<string, T> _parse;

		public HeaderValueList(HeaderStore store, string name, Func<string, T> parse)
		{
			_store = store;
			_name = name;
			_parse = parse;
		}

		private List<T> Items()
			=> HeaderStore.SplitList(_store.GetValues(_name)).Select(_parse).Where(v => v != null).ToList();

		private void Write(List<T> items) => _store.SetValues(_name, items.Select(i => i.ToString()));

		public T this[int index]
		{
			get => Items()[index];
			set
			{
				var items = Items();
				items[index] = value ?? throw new ArgumentNullException(nameof(value));
				Write(items);
			}
		}

		public int Count => Items().Count;
		public bool IsReadOnly => false;

		public void Add(T item)
		{
			if (item == null) throw new ArgumentNullException(nameof(item));
			_store.Append(_name, item.ToString());
		}

		public void Insert(int index, T item)
		{
			var items = Items();
			items.Insert(index, item ?? throw new ArgumentNullException(nameof(item)));
			Write(items);
		}

		public void RemoveAt(int index)
		{
			var items = Items();
			items.RemoveAt(index);
			Write(items);
		}

		public bool Remove(T item)
		{
			var items = Items();
			var index = IndexOf(item);
			if (index < 0) return false;
			items.RemoveAt(index);
			Write(items);
			return true;
		}

		public int IndexOf(T item) => item == null ? -1 : Items().FindIndex(i => i.ToString() == item.ToString());
		public void Clear() => _store.Remove(_name);
		public bool Contains(T item) => IndexOf(item) >= 0;
		public void CopyTo(T[] array, int arrayIndex) => Items().CopyTo(array, arrayIndex);
		public IEnumerator<T> GetEnumerator() => Items().GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}
