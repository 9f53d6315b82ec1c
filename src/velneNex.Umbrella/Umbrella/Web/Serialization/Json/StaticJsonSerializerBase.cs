using System;

namespace Umbrella.Web.Serialization.Json
{
	/// <summary>
	/// Base of the generated serializers of JSON objects. It reads the object's frame ('{',
	/// "name":, ',' and '}', or null) and hands each property to <see cref="ReadProperty"/>;
	/// writing is left whole to <see cref="SerializeCore"/>.
	/// </summary>
	public abstract class StaticJsonSerializerBase<T> : IStaticSerializer<T>, IStaticSerializer
	{
		private readonly bool _forMemberNames;

		/// <param name="forMemberNames">
		/// Whether the serializer is the one of the entity's member names rather than of the JSON
		/// names. The generated serializers all pass false: their property maps hold the JSON
		/// names, and the base reads the names as written in the input.
		/// </param>
		protected StaticJsonSerializerBase(bool forMemberNames)
		{
			_forMemberNames = forMemberNames;
		}

		/// <summary>
		/// Reads the value of one property into <paramref name="entity"/>. The reader stands after
		/// the ':'; the implementation reads the value (or skips it) and hands back the
		/// character it read past its end, if any.
		/// </summary>
		protected abstract void ReadProperty(T entity, string propertyName, JsonReader reader, out char? overChar);

		/// <summary>
		/// Writes <paramref name="entity"/> (null included).
		/// </summary>
		protected abstract void SerializeCore(JsonWriter writer, T entity);

		public void Serialize(JsonWriter writer, T value)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			SerializeCore(writer, value);
		}

		/// <summary>
		/// Reads an object whose first character ('{', or the 'n' of null) was consumed. The
		/// closing '}' ends the value, so nothing is handed back in <paramref name="overChar"/>.
		/// </summary>
		public T Deserialize(JsonReader reader, char firstChar, out char? overChar)
		{
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			overChar = null;
			if (firstChar == 'n')
			{
				JsonReaderExtension.ReadLiteralTail(reader, "null");
				return default(T);
			}

			if (firstChar != '{')
			{
				throw new FormatException(string.Format(System.Globalization.CultureInfo.InvariantCulture, "A JSON object was expected for {0}, found '{1}' (at character {2}).", typeof(T).Name, firstChar, reader.Position));
			}

			var entity = (T)Activator.CreateInstance(typeof(T), true);
			var c = reader.ReadNonWhiteSpaceChar();
			if (c == '}')
			{
				return entity;
			}

			while (true)
			{
				if (c != '"')
				{
					throw new FormatException(string.Format(System.Globalization.CultureInfo.InvariantCulture, "A property name was expected in {0}, found '{1}' (at character {2}).", typeof(T).Name, c, reader.Position));
				}

				char? ignored;
				var propertyName = reader.ReadString(c, out ignored);
				c = reader.ReadNonWhiteSpaceChar();
				if (c != ':')
				{
					throw new FormatException(string.Format(System.Globalization.CultureInfo.InvariantCulture, "':' was expected after \"{0}\", found '{1}' (at character {2}).", propertyName, c, reader.Position));
				}

				char? over;
				ReadProperty(entity, propertyName, reader, out over);

				c = over.HasValue && !char.IsWhiteSpace(over.Value) ? over.Value : reader.ReadNonWhiteSpaceChar();
				if (c == '}')
				{
					return entity;
				}

				if (c != ',')
				{
					throw new FormatException(string.Format(System.Globalization.CultureInfo.InvariantCulture, "',' or '}}' was expected after \"{0}\", found '{1}' (at character {2}).", propertyName, c, reader.Position));
				}

				c = reader.ReadNonWhiteSpaceChar();
			}
		}

		void IStaticSerializer.Serialize(JsonWriter writer, object value)
		{
			Serialize(writer, (T)value);
		}

		object IStaticSerializer.Deserialize(JsonReader reader, char firstChar, out char? overChar)
		{
			return Deserialize(reader, firstChar, out overChar);
		}
	}
}
