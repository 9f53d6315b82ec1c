using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using velneNex.Umbrella.Threading;

namespace velneNex.Umbrella.Collections
{
	/// <summary>
	/// A dictionary whose every operation holds its lock, so that it can be used from several
	/// threads. Enumerating it walks a copy taken under the lock. <see cref="Lock"/> runs several
	/// operations as one; <see cref="Target"/> is the inner dictionary, for use inside a scope of the
	/// lock only.
	/// </summary>
	public class SynchronizedDictionary<TKey, TValue> : IDictionary<TKey, TValue>, ISynchronizable<IDictionary<TKey, TValue>>
	{
		private readonly Dictionary<TKey, TValue> _inner;
		private readonly object _gate = new object();
		private readonly SynchronizableLock<IDictionary<TKey, TValue>> _lock;

		public SynchronizedDictionary()
		{
			_inner = new Dictionary<TKey, TValue>();
			_lock = new SynchronizableLock<IDictionary<TKey, TValue>>(_inner, _gate);
		}

		/// <summary>
		/// Creates a dictionary with a copy of the given entries.
		/// </summary>
		public SynchronizedDictionary(IDictionary<TKey, TValue> source)
		{
			_inner = new Dictionary<TKey, TValue>(source);
			_lock = new SynchronizableLock<IDictionary<TKey, TValue>>(_inner, _gate);
		}

		public ISynchronizableLock<IDictionary<TKey, TValue>> Lock => _lock;

		public IDictionary<TKey, TValue> Target => _inner;

		public TValue this[TKey key]
		{
			get { lock (_gate) { return _inner[key]; } }
			set { lock (_gate) { _inner[key] = value; } }
		}

		public ICollection<TKey> Keys
		{
			get { lock (_gate) { return _inner.Keys.ToArray(); } }
		}

		public ICollection<TValue> Values
		{
			get { lock (_gate) { return _inner.Values.ToArray(); } }
		}

		public int Count
		{
			get { lock (_gate) { return _inner.Count; } }
		}

		public bool IsReadOnly => false;

		public void Add(TKey key, TValue value)
		{
			lock (_gate)
			{
				_inner.Add(key, value);
			}
		}

		public void Add(KeyValuePair<TKey, TValue> item)
		{
			lock (_gate)
			{
				((ICollection<KeyValuePair<TKey, TValue>>)_inner).Add(item);
			}
		}

		/// <summary>
		/// Removes the key, if present.
		/// </summary>
		public void Remove(TKey key)
		{
			lock (_gate)
			{
				_inner.Remove(key);
			}
		}

		bool IDictionary<TKey, TValue>.Remove(TKey key)
		{
			lock (_gate)
			{
				return _inner.Remove(key);
			}
		}

		public bool Remove(KeyValuePair<TKey, TValue> item)
		{
			lock (_gate)
			{
				return ((ICollection<KeyValuePair<TKey, TValue>>)_inner).Remove(item);
			}
		}

		public void Clear()
		{
			lock (_gate)
			{
				_inner.Clear();
			}
		}

		public bool ContainsKey(TKey key)
		{
			lock (_gate)
			{
				return _inner.ContainsKey(key);
			}
		}

		public bool Contains(KeyValuePair<TKey, TValue> item)
		{
			lock (_gate)
			{
				return ((ICollection<KeyValuePair<TKey, TValue>>)_inner).Contains(item);
			}
		}

		public bool TryGetValue(TKey key, out TValue value)
		{
			lock (_gate)
			{
				return _inner.TryGetValue(key, out value);
			}
		}

		public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
		{
			lock (_gate)
			{
				((ICollection<KeyValuePair<TKey, TValue>>)_inner).CopyTo(array, arrayIndex);
			}
		}

		/// <summary>
		/// Returns the value of the key, or the default value when the key is missing.
		/// </summary>
		public TValue GetValueOrDefault(TKey key, TValue defaultValue = default(TValue))
		{
			lock (_gate)
			{
				TValue value;
				return _inner.TryGetValue(key, out value) ? value : defaultValue;
			}
		}

		/// <summary>
		/// Returns the value of the key; when it is missing, creates it with the factory (under the
		/// lock) and stores it.
		/// </summary>
		public TValue FindOrCreate(TKey key, Func<TValue> factory)
		{
			lock (_gate)
			{
				TValue value;
				if (!_inner.TryGetValue(key, out value))
				{
					_inner[key] = value = factory();
				}
				return value;
			}
		}

		/// <summary>
		/// Returns the value of the key; when it is missing, creates it from the key with the factory
		/// (under the lock) and stores it.
		/// </summary>
		public TValue GetOrAdd(TKey key, Func<TKey, TValue> factory)
		{
			lock (_gate)
			{
				TValue value;
				if (!_inner.TryGetValue(key, out value))
				{
					_inner[key] = value = factory(key);
				}
				return value;
			}
		}

		/// <summary>
		/// Returns a copy of the entries, taken under the lock.
		/// </summary>
		public KeyValuePair<TKey, TValue>[] ToArrayLocked()
		{
			lock (_gate)
			{
				return _inner.ToArray();
			}
		}

		public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
		{
			return ((IEnumerable<KeyValuePair<TKey, TValue>>)ToArrayLocked()).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
