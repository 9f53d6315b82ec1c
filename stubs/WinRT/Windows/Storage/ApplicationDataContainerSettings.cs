// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Windows.Foundation.Collections;

namespace Windows.Storage
{
	/// <summary>
	/// The values of a settings container: only the platform's value types are taken (else ArgumentException),
	/// setting a key to null removes it, and every change is saved to disk at once.
	/// </summary>
	public sealed class ApplicationDataContainerSettings : IPropertySet
	{
		private readonly SettingsFile _file;
		private readonly SettingsFile.Node _node;

		internal ApplicationDataContainerSettings(SettingsFile file, SettingsFile.Node node)
		{
			_file = file;
			_node = node;
		}

		public event MapChangedEventHandler<string, object> MapChanged;

		public object this[string key]
		{
			get
			{
				lock (_file.Gate)
				{
					return _node.Values.TryGetValue(Key(key), out var value) ? SettingsFile.Hand(value) : null;
				}
			}
			set
			{
				if (value == null)
				{
					Remove(key);
					return;
				}
				var stored = SettingsFile.Admit(value);
				bool existed;
				lock (_file.Gate)
				{
					existed = _node.Values.ContainsKey(Key(key));
					_node.Values[key] = stored;
					_file.Save();
				}
				Raise(existed ? CollectionChange.ItemChanged : CollectionChange.ItemInserted, key);
			}
		}

		public ICollection<string> Keys
		{
			get { lock (_file.Gate) return _node.Values.Keys.ToList(); }
		}

		public ICollection<object> Values
		{
			get { lock (_file.Gate) return _node.Values.Values.Select(SettingsFile.Hand).ToList(); }
		}

		public int Count
		{
			get { lock (_file.Gate) return _node.Values.Count; }
		}

		public bool IsReadOnly => false;

		public void Add(string key, object value)
		{
			var stored = SettingsFile.Admit(value);
			lock (_file.Gate)
			{
				if (_node.Values.ContainsKey(Key(key))) throw new ArgumentException("An item with the same key has already been added: " + key, nameof(key));
				_node.Values[key] = stored;
				_file.Save();
			}
			Raise(CollectionChange.ItemInserted, key);
		}

		public void Add(KeyValuePair<string, object> item) => Add(item.Key, item.Value);

		public bool Remove(string key)
		{
			lock (_file.Gate)
			{
				if (!_node.Values.Remove(Key(key))) return false;
				_file.Save();
			}
			Raise(CollectionChange.ItemRemoved, key);
			return true;
		}

		public bool Remove(KeyValuePair<string, object> item)
		{
			lock (_file.Gate)
			{
				if (!_node.Values.TryGetValue(Key(item.Key), out var value) || !Equals(value, item.Value)) return false;
			}
			return Remove(item.Key);
		}

		public void Clear()
		{
			lock (_file.Gate)
			{
				_node.Values.Clear();
				_file.Save();
			}
			Raise(CollectionChange.Reset, null);
		}

		public bool ContainsKey(string key)
		{
			lock (_file.Gate) return _node.Values.ContainsKey(Key(key));
		}

		public bool Contains(KeyValuePair<string, object> item)
		{
			lock (_file.Gate) return _node.Values.TryGetValue(Key(item.Key), out var value) && Equals(value, item.Value);
		}

		public bool TryGetValue(string key, out object value)
		{
			lock (_file.Gate)
			{
				if (_node.Values.TryGetValue(Key(key), out value))
				{
					value = SettingsFile.Hand(value);
					return true;
				}
				return false;
			}
		}

		public void CopyTo(KeyValuePair<string, object>[] array, int arrayIndex) => Snapshot().CopyTo(array, arrayIndex);

		public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => ((IEnumerable<KeyValuePair<string, object>>)Snapshot()).GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

		private KeyValuePair<string, object>[] Snapshot()
		{
			lock (_file.Gate) return _node.Values.Select(p => new KeyValuePair<string, object>(p.Key, SettingsFile.Hand(p.Value))).ToArray();
		}

		/// <summary>
		/// A null key is the only key refused here; the platform also rejects a setting name longer
		/// than 255 characters.
		/// </summary>
		private static string Key(string key) => key ?? throw new ArgumentNullException(nameof(key));

		private void Raise(CollectionChange change, string key)
			=> MapChanged?.Invoke(this, new MapChangedEventArgs<string>(change, key));
	}
}
