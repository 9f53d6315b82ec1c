/*
 * Deserializes a stream by looking up a builder registered for the target type and passing the
 * stream to the IDeserializer it produces; serializing always throws NotSupportedException.
 */
using System;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Patterns.Serialization;
using System.IO;
using System.Collections.Generic;

namespace ApplicationFramework.Serialization
{
	public sealed class GenericSerializer : ISerializer
	{
		private class Entry
		{
			public Func<object> Builder { get; set; }
		}

		private velneNex.Umbrella.Collections.SynchronizedDictionary<Type, Func<object>> _store = new velneNex.Umbrella.Collections.SynchronizedDictionary<Type, Func<object>>();

		public void Register<T>(Func<object> builder)
		{
			// The builder is stored memoized, so lookups for T can reuse what it built instead of
			// building it again.
			_store.Add(typeof(T), builder.AsMemoized());
		}

		T ISerializer.Deserialize<T>(Stream stream)
		{
			IDeserializer<T> deserializer;
			
			// This is null both when T has no builder and when the built object is not an
			// IDeserializer<T>, so either case ends in the exception below.
			deserializer = _store.GetValueOrDefault(typeof(T)).SelectOrDefault(d => d.Invoke()) as IDeserializer<T>;

			if (deserializer != null)
			{
				return deserializer.Deserialize(stream);
			}

			throw new InvalidOperationException("Deserializer for type {0} not found".InvariantCultureFormat(typeof(T)));
		}

		Stream ISerializer.Serialize<T>(T instance)
		{
			throw new NotSupportedException();
		}
	}
}
