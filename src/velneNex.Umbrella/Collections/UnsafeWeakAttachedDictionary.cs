using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace velneNex.Umbrella.Collections
{
	/// <summary>
	/// Attaches values to owner objects without keeping the owners alive, as
	/// <see cref="WeakAttachedDictionary{TOwner,TKey}"/> does, but without locking: for owners used
	/// from one thread only (such as UI elements).
	/// </summary>
	public class UnsafeWeakAttachedDictionary<TOwner, TKey>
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

		/// <summary>
		/// Attaches the value to the owner under the key, replacing any previous one.
		/// </summary>
		public void SetValue<TValue>(TOwner owner, TKey key, TValue value)
		{
			_values.GetValue(owner, _ => new Dictionary<TKey, object>())[key] = value;
		}
	}
}
