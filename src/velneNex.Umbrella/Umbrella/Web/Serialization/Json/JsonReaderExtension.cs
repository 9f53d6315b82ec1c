using System;
using System.Globalization;
using System.Text;

namespace Umbrella.Web.Serialization.Json
{
	/// <summary>
	/// The JSON grammar used by the static serializers. Every value reader takes the first
	/// character of the value, already consumed from the reader, and hands back in
	/// <c>overChar</c> the character it had to read past the end of the value (the delimiter
	/// after a number), or null when the value ended on its own last character (strings,
	/// objects, arrays, literals). A handed-back character is never white space.
	/// </summary>
	public static class JsonReaderExtension
	{
		/// <summary>
		/// What <see cref="OpenCollection"/> found where a collection was expected.
		/// </summary>
		public enum CollectionType
		{
			/// <summary>A JSON null: there is nothing to read.</summary>
			Empty,
			/// <summary>A bare value in place of an array: read it as the only item, starting
			/// from the character handed back in overChar.</summary>
			SingleItem,
			/// <summary>An array, now opened: loop with <see cref="MoveToNextCollectionItem"/>.</summary>
			Collection,
		}

		/// <summary>
		/// Reads the next character that is not white space; fails at the end of the input.
		/// </summary>
		public static char ReadNonWhiteSpaceChar(this JsonReader reader)
		{
			while (true)
			{
				var c = reader.ReadRequired();
				if (!char.IsWhiteSpace(c))
				{
					return c;
				}
			}
		}

		/// <summary>
		/// Looks at where a collection starts. '[' opens an array (<see cref="CollectionType.Collection"/>,
		/// overChar null), null gives <see cref="CollectionType.Empty"/>, and anything else is a single
		/// item whose first character is handed back in overChar.
		/// </summary>
		public static CollectionType OpenCollection(this JsonReader reader, char firstChar, out char? overChar)
		{
			overChar = null;
			if (firstChar == '[')
			{
				return CollectionType.Collection;
			}

			if (firstChar == 'n')
			{
				ReadLiteralTail(reader, "null");
				return CollectionType.Empty;
			}

			overChar = firstChar;
			return CollectionType.SingleItem;
		}

		/// <summary>
		/// Moves to the next item of an array opened by <see cref="OpenCollection"/>. On entry
		/// overChar is what the previous read handed back; returns false once the closing ']' is
		/// read (overChar is then null), otherwise true with the first character of the next item
		/// in overChar.
		/// </summary>
		public static bool MoveToNextCollectionItem(this JsonReader reader, ref char? overChar)
		{
			var c = overChar ?? reader.ReadNonWhiteSpaceChar();
			if (char.IsWhiteSpace(c))
			{
				c = reader.ReadNonWhiteSpaceChar();
			}

			if (c == ']')
			{
				overChar = null;
				return false;
			}

			if (c == ',')
			{
				c = reader.ReadNonWhiteSpaceChar();
			}

			overChar = c;
			return true;
		}

		/// <summary>
		/// Reads and drops the next value, whatever it is.
		/// </summary>
		public static void SkipItem(this JsonReader reader, out char? overChar)
		{
			SkipValue(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		/// <summary>
		/// Reads a string. A JSON null gives null; a number or a literal where a string is
		/// expected gives its text.
		/// </summary>
		public static string ReadString(this JsonReader reader, char firstChar, out char? overChar)
		{
			overChar = null;
			switch (firstChar)
			{
				case '"':
					return ReadQuotedTail(reader);
				case 'n':
					ReadLiteralTail(reader, "null");
					return null;
				case 't':
					ReadLiteralTail(reader, "true");
					return "true";
				case 'f':
					ReadLiteralTail(reader, "false");
					return "false";
				default:
					return ReadNumberToken(reader, firstChar, out overChar);
			}
		}

		public static bool ReadBoolean(this JsonReader reader, char firstChar, out char? overChar)
		{
			var value = ReadNullableBoolean(reader, firstChar, out overChar);
			if (!value.HasValue)
			{
				throw reader.CreateException("A boolean was expected, not null");
			}

			return value.Value;
		}

		public static bool? ReadNullableBoolean(this JsonReader reader, char firstChar, out char? overChar)
		{
			overChar = null;
			switch (firstChar)
			{
				case 't':
					ReadLiteralTail(reader, "true");
					return true;
				case 'f':
					ReadLiteralTail(reader, "false");
					return false;
				case 'n':
					ReadLiteralTail(reader, "null");
					return null;
				case '"':
					var text = ReadQuotedTail(reader);
					if (string.IsNullOrEmpty(text))
					{
						return null;
					}

					bool parsed;
					if (bool.TryParse(text, out parsed))
					{
						return parsed;
					}

					throw reader.CreateException("'" + text + "' is not a boolean");
				default:
					// Some services send 0/1 for flags.
					var token = ReadNumberToken(reader, firstChar, out overChar);
					return ParseNumber<long>(reader, token, long.Parse) != 0;
			}
		}

		public static int ReadInteger(this JsonReader reader, char firstChar, out char? overChar)
		{
			return Required(reader, ReadNullableInteger(reader, firstChar, out overChar));
		}

		public static int? ReadNullableInteger(this JsonReader reader, char firstChar, out char? overChar)
		{
			return ReadNullableNumber<int>(reader, firstChar, out overChar, int.Parse);
		}

		public static long ReadLong(this JsonReader reader, char firstChar, out char? overChar)
		{
			return Required(reader, ReadNullableLong(reader, firstChar, out overChar));
		}

		public static long? ReadNullableLong(this JsonReader reader, char firstChar, out char? overChar)
		{
			return ReadNullableNumber<long>(reader, firstChar, out overChar, long.Parse);
		}

		public static short ReadShort(this JsonReader reader, char firstChar, out char? overChar)
		{
			return Required(reader, ReadNullableShort(reader, firstChar, out overChar));
		}

		public static short? ReadNullableShort(this JsonReader reader, char firstChar, out char? overChar)
		{
			return ReadNullableNumber<short>(reader, firstChar, out overChar, short.Parse);
		}

		public static byte ReadByte(this JsonReader reader, char firstChar, out char? overChar)
		{
			return Required(reader, ReadNullableByte(reader, firstChar, out overChar));
		}

		public static byte? ReadNullableByte(this JsonReader reader, char firstChar, out char? overChar)
		{
			return ReadNullableNumber<byte>(reader, firstChar, out overChar, byte.Parse);
		}

		public static ushort ReadUnsignedShort(this JsonReader reader, char firstChar, out char? overChar)
		{
			return Required(reader, ReadNullableUnsignedShort(reader, firstChar, out overChar));
		}

		public static ushort? ReadNullableUnsignedShort(this JsonReader reader, char firstChar, out char? overChar)
		{
			return ReadNullableNumber<ushort>(reader, firstChar, out overChar, ushort.Parse);
		}

		public static uint ReadUnsignedInteger(this JsonReader reader, char firstChar, out char? overChar)
		{
			return Required(reader, ReadNullableUnsignedInteger(reader, firstChar, out overChar));
		}

		public static uint? ReadNullableUnsignedInteger(this JsonReader reader, char firstChar, out char? overChar)
		{
			return ReadNullableNumber<uint>(reader, firstChar, out overChar, uint.Parse);
		}

		public static ulong ReadUnsignedLong(this JsonReader reader, char firstChar, out char? overChar)
		{
			return Required(reader, ReadNullableUnsignedLong(reader, firstChar, out overChar));
		}

		public static ulong? ReadNullableUnsignedLong(this JsonReader reader, char firstChar, out char? overChar)
		{
			return ReadNullableNumber<ulong>(reader, firstChar, out overChar, ulong.Parse);
		}

		public static float ReadFloat(this JsonReader reader, char firstChar, out char? overChar)
		{
			return Required(reader, ReadNullableFloat(reader, firstChar, out overChar));
		}

		public static float? ReadNullableFloat(this JsonReader reader, char firstChar, out char? overChar)
		{
			return ReadNullableNumber<float>(reader, firstChar, out overChar, float.Parse);
		}

		public static double ReadDouble(this JsonReader reader, char firstChar, out char? overChar)
		{
			return Required(reader, ReadNullableDouble(reader, firstChar, out overChar));
		}

		public static double? ReadNullableDouble(this JsonReader reader, char firstChar, out char? overChar)
		{
			return ReadNullableNumber<double>(reader, firstChar, out overChar, double.Parse);
		}

		public static decimal ReadDecimal(this JsonReader reader, char firstChar, out char? overChar)
		{
			return Required(reader, ReadNullableDecimal(reader, firstChar, out overChar));
		}

		public static decimal? ReadNullableDecimal(this JsonReader reader, char firstChar, out char? overChar)
		{
			return ReadNullableNumber<decimal>(reader, firstChar, out overChar, decimal.Parse);
		}

		#region Grammar

		private static T Required<T>(JsonReader reader, T? value)
			where T : struct
		{
			if (!value.HasValue)
			{
				throw reader.CreateException("A " + typeof(T).Name + " was expected, not null");
			}

			return value.Value;
		}

		private static T? ReadNullableNumber<T>(JsonReader reader, char firstChar, out char? overChar, Func<string, NumberStyles, IFormatProvider, T> parse)
			where T : struct
		{
			overChar = null;
			string token;
			if (firstChar == 'n')
			{
				ReadLiteralTail(reader, "null");
				return null;
			}

			if (firstChar == '"')
			{
				// Numbers sent as strings ("12") are accepted; an empty string counts as no value.
				token = ReadQuotedTail(reader);
				if (string.IsNullOrWhiteSpace(token))
				{
					return null;
				}
			}
			else
			{
				token = ReadNumberToken(reader, firstChar, out overChar);
			}

			return ParseNumber(reader, token, parse);
		}

		private static T ParseNumber<T>(JsonReader reader, string token, Func<string, NumberStyles, IFormatProvider, T> parse)
		{
			try
			{
				return parse(token.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
			}
			catch (OverflowException)
			{
				throw reader.CreateException("'" + token + "' does not fit in a " + typeof(T).Name);
			}
			catch (FormatException)
			{
				// Integral types refuse "12.0" or "1e3" under NumberStyles.Float only when a
				// fraction is left; go through decimal to accept whole values written that way.
				decimal asDecimal;
				if (decimal.TryParse(token, NumberStyles.Float, CultureInfo.InvariantCulture, out asDecimal) && decimal.Truncate(asDecimal) == asDecimal)
				{
					try
					{
						return (T)Convert.ChangeType(asDecimal, typeof(T), CultureInfo.InvariantCulture);
					}
					catch (OverflowException)
					{
					}
				}

				throw reader.CreateException("'" + token + "' is not a valid " + typeof(T).Name);
			}
		}

		/// <summary>
		/// Reads the characters of a number (or any bare token) up to the first delimiter; the
		/// first non-white-space character after it is handed back.
		/// </summary>
		private static string ReadNumberToken(JsonReader reader, char firstChar, out char? overChar)
		{
			if (!IsTokenChar(firstChar))
			{
				throw reader.CreateException("Unexpected character '" + firstChar + "'");
			}

			var builder = new StringBuilder();
			builder.Append(firstChar);
			while (true)
			{
				var next = reader.Read();
				if (!next.HasValue)
				{
					overChar = null;
					break;
				}

				var c = next.Value;
				if (IsTokenChar(c))
				{
					builder.Append(c);
					continue;
				}

				while (char.IsWhiteSpace(c))
				{
					next = reader.Read();
					if (!next.HasValue)
					{
						overChar = null;
						return builder.ToString();
					}

					c = next.Value;
				}

				overChar = c;
				break;
			}

			return builder.ToString();
		}

		private static bool IsTokenChar(char c)
		{
			return char.IsLetterOrDigit(c) || c == '-' || c == '+' || c == '.';
		}

		/// <summary>
		/// Checks that the rest of a literal whose first letter was consumed follows.
		/// </summary>
		internal static void ReadLiteralTail(JsonReader reader, string literal)
		{
			for (var i = 1; i < literal.Length; i++)
			{
				if (reader.ReadRequired() != literal[i])
				{
					throw reader.CreateException("Invalid literal, '" + literal + "' was expected");
				}
			}
		}

		/// <summary>
		/// Reads the rest of a string whose opening quote was consumed, up to and including the
		/// closing quote, and decodes its escapes.
		/// </summary>
		private static string ReadQuotedTail(JsonReader reader)
		{
			var builder = new StringBuilder();
			while (true)
			{
				var c = reader.ReadRequired();
				if (c == '"')
				{
					return builder.ToString();
				}

				if (c != '\\')
				{
					builder.Append(c);
					continue;
				}

				c = reader.ReadRequired();
				switch (c)
				{
					case '"':
					case '\\':
					case '/':
						builder.Append(c);
						break;
					case 'b':
						builder.Append('\b');
						break;
					case 'f':
						builder.Append('\f');
						break;
					case 'n':
						builder.Append('\n');
						break;
					case 'r':
						builder.Append('\r');
						break;
					case 't':
						builder.Append('\t');
						break;
					case 'u':
						var code = 0;
						for (var i = 0; i < 4; i++)
						{
							var h = reader.ReadRequired();
							int digit;
							if (h >= '0' && h <= '9')
							{
								digit = h - '0';
							}
							else if (h >= 'a' && h <= 'f')
							{
								digit = h - 'a' + 10;
							}
							else if (h >= 'A' && h <= 'F')
							{
								digit = h - 'A' + 10;
							}
							else
							{
								throw reader.CreateException("Invalid \\u escape");
							}

							code = (code << 4) | digit;
						}

						builder.Append((char)code);
						break;
					default:
						throw reader.CreateException("Invalid escape '\\" + c + "'");
				}
			}
		}

		private static void SkipValue(JsonReader reader, char firstChar, out char? overChar)
		{
			overChar = null;
			switch (firstChar)
			{
				case '"':
					ReadQuotedTail(reader);
					return;
				case '{':
				case '[':
					SkipContainer(reader, firstChar);
					return;
				case 'n':
					ReadLiteralTail(reader, "null");
					return;
				case 't':
					ReadLiteralTail(reader, "true");
					return;
				case 'f':
					ReadLiteralTail(reader, "false");
					return;
				default:
					ReadNumberToken(reader, firstChar, out overChar);
					return;
			}
		}

		/// <summary>
		/// Skips an object or array whose opening character was consumed, nested containers and
		/// strings (which may hold brackets) included.
		/// </summary>
		private static void SkipContainer(JsonReader reader, char opening)
		{
			var depth = 1;
			while (depth > 0)
			{
				var c = reader.ReadRequired();
				switch (c)
				{
					case '"':
						ReadQuotedTail(reader);
						break;
					case '{':
					case '[':
						depth++;
						break;
					case '}':
					case ']':
						depth--;
						break;
				}
			}
		}

		#endregion
	}
}
