using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace Umbrella.Web.Serialization.Json
{
	/// <summary>
	/// Forward-only JSON text output for the static serializers. The serializers lay out the
	/// structure themselves: <see cref="Write(char)"/> puts a structural character ('[', ',', ']')
	/// as it is, the other overloads write one JSON value each, and objects are opened with
	/// <see cref="JsonWriterExtensions.OpenObject"/>.
	/// </summary>
	public class JsonWriter : IDisposable
	{
		private readonly TextWriter _writer;
		private readonly bool _ownsWriter;

		/// <summary>
		/// Writes to <paramref name="writer"/>; the writer is flushed, not closed, on dispose.
		/// </summary>
		public JsonWriter(TextWriter writer)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			_writer = writer;
		}

		/// <summary>
		/// Writes UTF-8 text (no byte order mark) to <paramref name="stream"/>, which is left open
		/// on dispose.
		/// </summary>
		public JsonWriter(Stream stream)
		{
			if (stream == null)
			{
				throw new ArgumentNullException("stream");
			}

			_writer = new StreamWriter(stream, new UTF8Encoding(false), 4096, true);
			_ownsWriter = true;
		}

		/// <summary>
		/// Writes a structural character as it is.
		/// </summary>
		public void Write(char value)
		{
			_writer.Write(value);
		}

		public void Write(bool value)
		{
			_writer.Write(value ? "true" : "false");
		}

		public void Write(int value)
		{
			_writer.Write(value.ToString(CultureInfo.InvariantCulture));
		}

		public void Write(uint value)
		{
			_writer.Write(value.ToString(CultureInfo.InvariantCulture));
		}

		public void Write(long value)
		{
			_writer.Write(value.ToString(CultureInfo.InvariantCulture));
		}

		public void Write(ulong value)
		{
			_writer.Write(value.ToString(CultureInfo.InvariantCulture));
		}

		public void Write(float value)
		{
			if (float.IsNaN(value) || float.IsInfinity(value))
			{
				// JSON has no literal for these.
				WriteNullValue();
				return;
			}

			_writer.Write(value.ToString("R", CultureInfo.InvariantCulture));
		}

		public void Write(double value)
		{
			if (double.IsNaN(value) || double.IsInfinity(value))
			{
				WriteNullValue();
				return;
			}

			_writer.Write(value.ToString("R", CultureInfo.InvariantCulture));
		}

		public void Write(decimal value)
		{
			_writer.Write(value.ToString(CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// Writes a quoted, escaped JSON string, or null.
		/// </summary>
		public void WriteStringValue(string value)
		{
			if (value == null)
			{
				WriteNullValue();
				return;
			}

			_writer.Write(Newtonsoft.Json.JsonConvert.ToString(value, '"'));
		}

		public void WriteNullValue()
		{
			_writer.Write("null");
		}

		public void Flush()
		{
			_writer.Flush();
		}

		public void Dispose()
		{
			_writer.Flush();
			if (_ownsWriter)
			{
				_writer.Dispose();
			}
		}
	}
}
