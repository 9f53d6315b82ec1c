using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace velneNex.Umbrella.Collections
{
	/// <summary>
	/// Attaches values to owner objects without keeping the owners alive: each owner has its own
	/// key → value table, which goes away with the owner. Safe across threads.
	/// </summary>
	public class WeakAttachedDictionary<TOwner, TKey>
		where TOwner : class
	{
		private readonly ConditionalWeakTable<TOwner, Dictionary<TKey, object>> _values = new ConditionalWeakTable<TOwner, Dictionary<TKey, object>>();

		/// <summary>
		/// Returns the value attached to the owner under the key. When there is none, the factory
		/// (if any) creates it and it is attached; without a factory the default value is returned.
		/// </summary>
		public TValue GetValue<TValue>(TOwner owner, TKey key, Func<TValue> factory = null)
		{
			var values = _values.GetValue(owner, _ => new Dictionary<TKey, object>());

			lock (values)
			{
				object value;
				if (values.TryGetValue(key, out value))
				{
					return (TValue)value;
				}

				if (factory == null)
				{
					return default(TValue);
				}

				var created = factory();
				values[key] = created;
				return created;
			}
		}

		/// <summary>
		/// Attaches the value to the owner under the key, replacing any previous one.
		/// </summary>
		public void SetValue<TValue>(TOwner owner, TKey key, TValue value)
		{
			var values = _values.GetValue(owner, _ => new Dictionary<TKey, object>());

			lock (values)
			{
				values[key] = value;
			}
		}

		/// <summary>
		/// Copies all the values attached to one owner onto another.
		/// </summary>
		public void CopyValues(TOwner source, TOwner target)
		{
			Dictionary<TKey, object> sourceValues;
			if (!_values.TryGetValue(source, out sourceValues))
			{
				return;
			}

			KeyValuePair<TKey, object>[] copy;
			lock (sourceValues)
			{
				copy = new List<KeyValuePair<TKey, object>>(sourceValues).ToArray();
			}

			var targetValues = _values.GetValue(target, _ => new Dictionary<TKey, object>());
			lock (targetValues)
			{
				foreach (var pair in copy)
				{
					targetValues[pair.Key] = pair.Value;
				}
			}
		}
	}
}
