using System;

namespace Umbrella.Web.Serialization.Json
{
	public static class JsonWriterExtensions
	{
		/// <summary>
		/// Writes '{' and returns the writer of the object's property names; disposing it writes
		/// the closing '}'.
		/// </summary>
		public static JsonObjectWriter OpenObject(this JsonWriter writer)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			writer.Write('{');
			return new JsonObjectWriter(writer);
		}

		/// <summary>
		/// Puts the separators of one JSON object: the serializer calls
		/// <see cref="WritePropertyName"/> and then writes the value on the <see cref="JsonWriter"/>.
		/// </summary>
		public sealed class JsonObjectWriter : IDisposable
		{
			private readonly JsonWriter _writer;
			private bool _hasProperties;
			private bool _closed;

			internal JsonObjectWriter(JsonWriter writer)
			{
				_writer = writer;
			}

			/// <summary>
			/// Writes the separating ',' (from the second property on) and "name":.
			/// </summary>
			public void WritePropertyName(string name)
			{
				if (_closed)
				{
					throw new ObjectDisposedException("JsonObjectWriter");
				}

				if (_hasProperties)
				{
					_writer.Write(',');
				}

				_hasProperties = true;
				_writer.WriteStringValue(name);
				_writer.Write(':');
			}

			public void Dispose()
			{
				if (_closed)
				{
					return;
				}

				_closed = true;
				_writer.Write('}');
			}
		}
	}
}
