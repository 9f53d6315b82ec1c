// Part of the stand-in for the Windows Runtime.
using System.Collections;
using System.Collections.Generic;

namespace Windows.Foundation.Collections
{
	/// <summary>A map of named values that raises <see cref="MapChanged"/> on every change.</summary>
	public class PropertySet : IPropertySet
	{
		private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

		/// <summary>
		/// The event is reachable only through this class: unlike the platform's IObservableMap,
		/// this stub's interface declares no MapChanged, so code holding an IPropertySet or
		/// IObservableMap cannot subscribe.
		/// </summary>
		public event MapChangedEventHandler<string, object> MapChanged;

		public object this[string key]
		{
			get => _values[key];
			set
			{
				var existed = _values.ContainsKey(key);
				_values[key] = value;
				OnMapChanged(existed ? CollectionChange.ItemChanged : CollectionChange.ItemInserted, key);
			}
		}

		public ICollection<string> Keys => _values.Keys;
		public ICollection<object> Values => _values.Values;
		public int Count => _values.Count;
		public bool IsReadOnly => false;

		public void Add(string key, object value)
		{
			_values.Add(key, value);
			OnMapChanged(CollectionChange.ItemInserted, key);
		}

		public void Add(KeyValuePair<string, object> item) => Add(item.Key, item.Value);

		public bool Remove(string key)
		{
			if (!_values.Remove(key)) return false;
			OnMapChanged(CollectionChange.ItemRemoved, key);
			return true;
		}

		public bool Remove(KeyValuePair<string, object> item)
		{
			if (!((ICollection<KeyValuePair<string, object>>)_values).Remove(item)) return false;
			OnMapChanged(CollectionChange.ItemRemoved, item.Key);
			return true;
		}

		public void Clear()
		{
			_values.Clear();
			OnMapChanged(CollectionChange.Reset, null);
		}

		public bool ContainsKey(string key) => _values.ContainsKey(key);
		public bool Contains(KeyValuePair<string, object> item) => ((ICollection<KeyValuePair<string, object>>)_values).Contains(item);
		public bool TryGetValue(string key, out object value) => _values.TryGetValue(key, out value);
		public void CopyTo(KeyValuePair<string, object>[] array, int arrayIndex) => ((ICollection<KeyValuePair<string, object>>)_values).CopyTo(array, arrayIndex);
		public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => _values.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

		/// <summary>Called after every change; raises <see cref="MapChanged"/>.</summary>
		protected virtual void OnMapChanged(CollectionChange change, string key)
			=> MapChanged?.Invoke(this, new MapChangedEventArgs<string>(change, key));
	}
}
