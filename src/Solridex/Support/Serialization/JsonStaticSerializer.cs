using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Umbrella.Web.Serialization.Json;
using velneNex.Umbrella.Patterns.Serialization;

namespace Solridex.Support.Serialization
{
	/// <summary>
	/// The app's JSON serializer: reads and writes with the generated static serializers of this
	/// namespace (<c>*_StaticJsonSerializer</c>, <c>*_StaticSerializer</c>, and the
	/// <c>*_CustomSerializer</c> wrappers of types marked with a class-level
	/// <see cref="CustomDeserializerAttribute"/>), arrays of those types included. Types with no
	/// static serializer go to the inner serializer.
	/// </summary>
	/// <remarks>
	/// Creating an instance makes it the provider that the generated custom-serializer wrappers
	/// read from <see cref="Instance"/>.
	/// </remarks>
	public sealed class JsonStaticSerializer : ISerializer, IStaticSerializerProvider
	{
		/// <summary>
		/// Types whose generated serializer is left aside. PrometheusEvent's generated serializer
		/// maps none of its members (they are set by its constructor), so the events the
		/// analytics queue keeps on disk go to the inner serializer, which uses the constructor.
		/// </summary>
		private static readonly Type[] _excludedTypes = { typeof(Solridex.Business.Entities.PrometheusEvent) };

		private static readonly Lazy<IDictionary<Type, IStaticSerializer>> _generatedSerializers = new Lazy<IDictionary<Type, IStaticSerializer>>(FindGeneratedSerializers);

		private readonly ISerializer _innerSerializer;
		private readonly IStaticSerializerProvider _additionalSerializers;
		private readonly ConcurrentDictionary<Type, IStaticSerializer> _serializers = new ConcurrentDictionary<Type, IStaticSerializer>();

		/// <param name="innerSerializer">Serializes the types that have no static serializer; may be null (they then fail).</param>
		/// <param name="additionalSerializers">Serializers looked up before the generated ones; may be null.</param>
		public JsonStaticSerializer(ISerializer innerSerializer, IStaticSerializerProvider additionalSerializers)
		{
			_innerSerializer = innerSerializer;
			_additionalSerializers = additionalSerializers;
			Instance = this;
		}

		/// <summary>
		/// The provider the generated custom-serializer wrappers use: the last instance created,
		/// null before any.
		/// </summary>
		public static IStaticSerializerProvider Instance { get; private set; }

		/// <summary>
		/// The static serializer of <typeparamref name="T"/>, or null when there is none.
		/// </summary>
		public IStaticSerializer Get<T>()
		{
			return GetSerializer(typeof(T));
		}

		T ISerializer.Deserialize<T>(Stream stream)
		{
			var serializer = GetSerializer(typeof(T));
			if (serializer == null)
			{
				return GetInnerSerializer(typeof(T)).Deserialize<T>(stream);
			}

			if (stream == null)
			{
				return default(T);
			}

			using (var textReader = new StreamReader(stream, new UTF8Encoding(false), true, 4096, true))
			using (var reader = new JsonReader(textReader))
			{
				// An empty body (or one of white space only) gives the default value.
				char? first;
				do
				{
					first = reader.Read();
				}
				while (first.HasValue && char.IsWhiteSpace(first.Value));

				if (!first.HasValue)
				{
					return default(T);
				}

				char? overChar;
				return (T)serializer.Deserialize(reader, first.Value, out overChar);
			}
		}

		Stream ISerializer.Serialize<T>(T instance)
		{
			var serializer = GetSerializer(typeof(T));
			if (serializer == null)
			{
				return GetInnerSerializer(typeof(T)).Serialize(instance);
			}

			var stream = new MemoryStream();
			using (var textWriter = new StreamWriter(stream, new UTF8Encoding(false), 4096, true))
			using (var writer = new JsonWriter(textWriter))
			{
				serializer.Serialize(writer, instance);
			}

			stream.Position = 0;
			return stream;
		}

		private ISerializer GetInnerSerializer(Type type)
		{
			if (_innerSerializer == null)
			{
				throw new NotSupportedException("No static serializer for {0}, and no inner serializer.".Replace("{0}", type.FullName));
			}

			return _innerSerializer;
		}

		private IStaticSerializer GetSerializer(Type type)
		{
			return _serializers.GetOrAdd(type, CreateSerializer);
		}

		private IStaticSerializer CreateSerializer(Type type)
		{
			var additional = _additionalSerializers == null
				? null
				: typeof(IStaticSerializerProvider).GetMethod("Get").MakeGenericMethod(type).Invoke(_additionalSerializers, null) as IStaticSerializer;
			if (additional != null)
			{
				return additional;
			}

			IStaticSerializer serializer;
			if (_generatedSerializers.Value.TryGetValue(type, out serializer))
			{
				return serializer;
			}

			if (type.IsArray && type.GetArrayRank() == 1)
			{
				var itemType = type.GetElementType();
				var itemSerializer = GetSerializer(itemType);
				if (itemSerializer != null)
				{
					return (IStaticSerializer)Activator.CreateInstance(typeof(ArraySerializer<>).MakeGenericType(itemType), itemSerializer);
				}
			}

			return null;
		}

		/// <summary>
		/// Finds the generated serializers of this namespace, by the type they serialize. A
		/// custom-serializer wrapper is taken only for a type that names its serializer with a
		/// class-level CustomDeserializer; the wrappers of members (a user sent as a string, tags
		/// sent as one string, the error and message keys of replies) call back into the provider
		/// for the plain type, so they must not stand for it.
		/// </summary>
		private static IDictionary<Type, IStaticSerializer> FindGeneratedSerializers()
		{
			var result = new Dictionary<Type, IStaticSerializer>();
			var candidates = typeof(JsonStaticSerializer).GetTypeInfo().Assembly.GetTypes()
				.Where(t => t.Namespace == typeof(JsonStaticSerializer).Namespace && !t.IsAbstract && !t.IsGenericTypeDefinition)
				.Where(t => t.Name.EndsWith("_StaticJsonSerializer", StringComparison.Ordinal)
					|| t.Name.EndsWith("_StaticSerializer", StringComparison.Ordinal)
					|| t.Name.EndsWith("_CustomSerializer", StringComparison.Ordinal));

			foreach (var candidate in candidates)
			{
				var servedType = candidate.GetInterfaces()
					.Where(i => i.IsConstructedGenericType && i.GetGenericTypeDefinition() == typeof(IStaticSerializer<>))
					.Select(i => i.GenericTypeArguments[0])
					.FirstOrDefault();
				if (servedType == null || _excludedTypes.Contains(servedType))
				{
					continue;
				}

				var isWrapper = candidate.Name.EndsWith("_CustomSerializer", StringComparison.Ordinal);
				if (isWrapper && servedType.GetTypeInfo().GetCustomAttribute<CustomDeserializerAttribute>(false) == null)
				{
					continue;
				}

				var instance = candidate.GetProperty("Instance", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)?.GetValue(null) as IStaticSerializer;
				if (instance != null && !result.ContainsKey(servedType))
				{
					result.Add(servedType, instance);
				}
			}

			return result;
		}

		/// <summary>
		/// Reads and writes a JSON array with the serializer of its items. A JSON null gives null,
		/// and a single value in place of an array gives an array of that one item.
		/// </summary>
		private sealed class ArraySerializer<TItem> : IStaticSerializer<TItem[]>
		{
			private readonly IStaticSerializer _itemSerializer;

			public ArraySerializer(IStaticSerializer itemSerializer)
			{
				_itemSerializer = itemSerializer;
			}

			public TItem[] Deserialize(JsonReader reader, char firstChar, out char? overChar)
			{
				switch (reader.OpenCollection(firstChar, out overChar))
				{
					case JsonReaderExtension.CollectionType.Empty:
						return null;

					case JsonReaderExtension.CollectionType.SingleItem:
						return new[] { (TItem)_itemSerializer.Deserialize(reader, overChar.Value, out overChar) };
				}

				var items = new List<TItem>();
				while (reader.MoveToNextCollectionItem(ref overChar))
				{
					items.Add((TItem)_itemSerializer.Deserialize(reader, overChar.Value, out overChar));
				}

				return items.ToArray();
			}

			public void Serialize(JsonWriter writer, TItem[] value)
			{
				if (value == null)
				{
					writer.WriteNullValue();
					return;
				}

				writer.Write('[');
				for (var i = 0; i < value.Length; i++)
				{
					if (i > 0)
					{
						writer.Write(',');
					}

					_itemSerializer.Serialize(writer, value[i]);
				}

				writer.Write(']');
			}

			object IStaticSerializer.Deserialize(JsonReader reader, char firstChar, out char? overChar)
			{
				return Deserialize(reader, firstChar, out overChar);
			}

			void IStaticSerializer.Serialize(JsonWriter writer, object value)
			{
				Serialize(writer, (TItem[])value);
			}
		}
	}
}
