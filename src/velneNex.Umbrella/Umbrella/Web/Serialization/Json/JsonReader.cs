using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace Umbrella.Web.Serialization.Json
{
	/// <summary>
	/// Forward-only character source for the static JSON serializers. It only hands out characters
	/// one at a time; the JSON grammar (strings, numbers, literals, collections) is read by
	/// <see cref="JsonReaderExtension"/>, which works on the "first character already consumed,
	/// over-read character handed back" protocol of <see cref="IStaticSerializer"/>.
	/// </summary>
	public class JsonReader : IDisposable
	{
		private readonly TextReader _reader;
		private readonly bool _ownsReader;
		private long _position;

		/// <summary>
		/// Reads the characters of <paramref name="reader"/>; the reader is left open when this
		/// instance is disposed.
		/// </summary>
		public JsonReader(TextReader reader)
		{
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			_reader = reader;
		}

		/// <summary>
		/// Reads <paramref name="stream"/> as text, UTF-8 unless a byte order mark says otherwise;
		/// the stream is closed when this instance is disposed.
		/// </summary>
		public JsonReader(Stream stream)
		{
			if (stream == null)
			{
				throw new ArgumentNullException("stream");
			}

			_reader = new StreamReader(stream, new UTF8Encoding(false), true);
			_ownsReader = true;
		}

		/// <summary>
		/// Number of characters read so far (used in error messages).
		/// </summary>
		public long Position
		{
			get { return _position; }
		}

		/// <summary>
		/// Reads the next character, or returns null at the end of the input.
		/// </summary>
		public char? Read()
		{
			var value = _reader.Read();
			if (value < 0)
			{
				return null;
			}

			_position++;
			return (char)value;
		}

		/// <summary>
		/// Returns the next character without consuming it, or null at the end of the input.
		/// </summary>
		public char? Peek()
		{
			var value = _reader.Peek();
			return value < 0 ? (char?)null : (char)value;
		}

		/// <summary>
		/// Reads the next character and fails at the end of the input.
		/// </summary>
		public char ReadRequired()
		{
			var value = Read();
			if (!value.HasValue)
			{
				throw CreateException("Unexpected end of JSON input");
			}

			return value.Value;
		}

		internal FormatException CreateException(string message)
		{
			return new FormatException(string.Format(CultureInfo.InvariantCulture, "{0} (at character {1}).", message, _position));
		}

		public void Dispose()
		{
			if (_ownsReader)
			{
				_reader.Dispose();
			}
		}
	}
}
