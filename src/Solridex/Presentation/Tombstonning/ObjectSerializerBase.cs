/*
 * Converts values to and from invariant-culture text or streams for tombstoning. It handles
 * strings, primitive numbers, bool, TimeSpan, DateTime, DateTimeOffset and enums itself, and
 * passes every other type to abstract Core methods that a subclass supplies. ToString and ToStream
 * run the same chain of type checks on the runtime type of the value. FromString and FromStream
 * run a matching chain on the requested target type, including its Nullable form. Stream forms are
 * the string forms written into a MemoryStream by AsStream and read back by AsString, so both
 * forms carry the same text.
 */
using System;
using System.IO;
using System.Diagnostics.CodeAnalysis;
using velneNex.Umbrella.Extensions;
using System.Reflection;
using System.Globalization;

namespace Solridex.Presentation.Tombstonning
{
	/// <summary>
	/// Base implementation of an object serializer.
	/// </summary>
	/// <remarks>
	/// This implementation is optimized for basic types: struct and string.
	/// The if conditions are ordered to reduce to a minimum number of type comparisons.
	/// 
	/// For badic types, serialization will be performed using Invariant culture.
	/// For more complex types, serialization is delegated to the inherited class.
	/// </remarks>
	public abstract class ObjectSerializerBase : IObjectSerializer
	{
		/// <summary>
		/// Decides serializability for values that IsBasicSerializable rejects, and is called only
		/// when that check fails.
		/// </summary>
		public abstract bool IsSerializableCore(object value);

		/// <summary>
		/// ToString calls ToStringCore, and ToStream calls ToStreamCore, only after every built-in
		/// type check has failed, so these hooks receive non-null values of other types.
		/// </summary>
		protected abstract string ToStringCore(object value);
		protected abstract Stream ToStreamCore(object value);

		/// <summary>
		/// FromString and FromStream call these only for a target type outside the built-in list,
		/// with non-blank text or a non-empty stream; FromStreamCore receives the stream unread.
		/// </summary>
		protected abstract object FromStringCore(string value, Type targetType);
		protected abstract object FromStreamCore(Stream stream, Type targetType);

		/// <summary>
		/// True when either the base class or the subclass accepts the value; IsBasicSerializable
		/// is checked first, so IsSerializableCore is skipped for strings and DateTimeOffset
		/// values.
		/// </summary>
		public bool IsSerializable(object value)
		{
			return IsBasicSerializable(value) || IsSerializableCore(value);
		}

		/// <summary>
		/// Returns true only for string and DateTimeOffset values; null, numbers, bool and enums
		/// return false here and are left to IsSerializableCore.
		/// </summary>
		protected bool IsBasicSerializable(object value)
		{
			return value is string
				|| value is DateTimeOffset;
		}

		[SuppressMessage("velnenex.Usage", "NV2005", Justification = "No complexity here")]
		[SuppressMessage("Microsoft.Performance", "CA1800", Justification = "Increase readability")]
		public string ToString(object value)
		{
			// A null value becomes an empty string, which FromString reads back as null; an empty
			// string value also reads back as null.
			if (value == null)
			{
				return string.Empty;
			}

			// Base structure
			if (value is string)
			{
				return (string)value;
			}
			// bool text is not culture-specific: it gives "True" or "False", which Boolean.Parse
			// in FromString accepts in any letter case.
			if (value is bool)
			{
				return ((bool)value).ToString();
			}
			if (value is Int16)
			{
				return ((Int16)value).ToString(CultureInfo.InvariantCulture);
			}
			if (value is Int32)
			{
				return ((Int32)value).ToString(CultureInfo.InvariantCulture);
			}
			if (value is Int64)
			{
				return ((Int64)value).ToString(CultureInfo.InvariantCulture);
			}
			if (value is UInt16)
			{
				return ((UInt16)value).ToString(CultureInfo.InvariantCulture);
			}
			if (value is UInt32)
			{
				return ((UInt32)value).ToString(CultureInfo.InvariantCulture);
			}
			if (value is UInt64)
			{
				return ((UInt64)value).ToString(CultureInfo.InvariantCulture);
			}
			// Invariant culture fixes the decimal separator, so 1.5 is written as "1.5" whatever
			// the device culture, matching the invariant Parse in FromString.
			if (value is float)
			{
				return ((float)value).ToString(CultureInfo.InvariantCulture);
			}
			if (value is double)
			{
				return ((double)value).ToString(CultureInfo.InvariantCulture);
			}
			if (value is decimal)
			{
				return ((decimal)value).ToString(CultureInfo.InvariantCulture);
			}
			if (value is byte)
			{
				return ((byte)value).ToString(CultureInfo.InvariantCulture);
			}

			// Frequently used structure
			if (value is TimeSpan)
			{
				// A TimeSpan is written as its tick count, for example 1.5 seconds as "15000000",
				// and FromString rebuilds it with TimeSpan.FromTicks.
				return ((TimeSpan)value).Ticks.ToString(CultureInfo.InvariantCulture);
			}
			if (value is DateTime)
			{
				// DateTime and DateTimeOffset use the invariant general format, which the Parse
				// calls in FromString read with the same culture.
				return ((DateTime)value).ToString(CultureInfo.InvariantCulture);
			}
			if (value is DateTimeOffset)
			{
				return ((DateTimeOffset)value).ToString(CultureInfo.InvariantCulture);
			}

			// Generic enum type
			if (value is Enum)
			{
				// An enum is written by name, or as comma-separated names for a flag combination;
				// a boxed enum does not match the integer checks above, so it reaches this branch.
				return ((Enum)value).ToString();
			}

			// complex type, offload to specific implementation.
			return ToStringCore(value);
		}

		[SuppressMessage("velnenex.Usage", "NV2005", Justification = "No complexity here")]
		[SuppressMessage("Microsoft.Performance", "CA1800", Justification = "Increase readability")]
		public Stream ToStream(object value)
		{
			// Stream.Null has a length of zero, which FromStream treats as a null value.
			if (value == null)
			{
				return Stream.Null;
			}

			// Base structure
			if (value is string)
			{
				// Each branch wraps the same text ToString would produce, so the stream form of a
				// value is that string encoded by AsStream.
				return AsStream((string)value);
			}
			if (value is bool)
			{
				return AsStream(((bool)value).ToString());
			}
			if (value is Int16)
			{
				return AsStream(((Int16)value).ToString(CultureInfo.InvariantCulture));
			}
			if (value is Int32)
			{
				return AsStream(((Int32)value).ToString(CultureInfo.InvariantCulture));
			}
			if (value is Int64)
			{
				return AsStream(((Int64)value).ToString(CultureInfo.InvariantCulture));
			}
			if (value is UInt16)
			{
				return AsStream(((UInt16)value).ToString(CultureInfo.InvariantCulture));
			}
			if (value is UInt32)
			{
				return AsStream(((UInt32)value).ToString(CultureInfo.InvariantCulture));
			}
			if (value is UInt64)
			{
				return AsStream(((UInt64)value).ToString(CultureInfo.InvariantCulture));
			}
			if (value is float)
			{
				return AsStream(((float)value).ToString(CultureInfo.InvariantCulture));
			}
			if (value is double)
			{
				return AsStream(((double)value).ToString(CultureInfo.InvariantCulture));
			}
			if (value is decimal)
			{
				return AsStream(((decimal)value).ToString(CultureInfo.InvariantCulture));
			}
			if (value is byte)
			{
				return AsStream(((byte)value).ToString(CultureInfo.InvariantCulture));
			}

			// Frequently used structure
			if (value is TimeSpan)
			{
				return AsStream(((TimeSpan)value).Ticks.ToString(CultureInfo.InvariantCulture));
			}
			if (value is DateTime)
			{
				return AsStream(((DateTime)value).ToString(CultureInfo.InvariantCulture));
			}
			if (value is DateTimeOffset)
			{
				return AsStream(((DateTimeOffset)value).ToString(CultureInfo.InvariantCulture));
			}

			// Generic enum type
			if (value is Enum)
			{
				return AsStream(((Enum)value).ToString());
			}

			// complex type, offload to specific implementation.
            return ToStreamCore(value);
		}


		[SuppressMessage("velnenex.Usage", "NV2005", Justification = "No complexity here")]
		[SuppressMessage("Microsoft.Performance", "CA1800", Justification = "Increase readability")]
		public object FromString(string value, Type targetType)
		{
			// Text that the IsNullOrWhiteSpace extension reports as blank yields null for every
			// target type, including non-nullable value types.
			if (value.IsNullOrWhiteSpace())
			{
				return null;
			}

			// Base structure
			if (targetType == typeof(string))
			{
				return value;
			}
			// Each check accepts both T and Nullable<T>. The boxed T that Parse returns can be
			// unboxed as either type, so one branch serves both targets.
			if (targetType == typeof(bool) || targetType == typeof(bool?))
			{
				// Parse methods throw on text that does not fit the target, for example "abc" for
				// Int32 or "300" for byte; nothing here catches those exceptions.
				return Boolean.Parse(value);
			}
			if (targetType == typeof(Int16) || targetType == typeof(Int16?))
			{
				return Int16.Parse(value, CultureInfo.InvariantCulture);
			}
			if (targetType == typeof(Int32) || targetType == typeof(Int32?))
			{
				return Int32.Parse(value, CultureInfo.InvariantCulture);
			}
			if (targetType == typeof(Int64) || targetType == typeof(Int64?))
			{
				return Int64.Parse(value, CultureInfo.InvariantCulture);
			}
			if (targetType == typeof(UInt16) || targetType == typeof(UInt16?))
			{
				return UInt16.Parse(value, CultureInfo.InvariantCulture);
			}
			if (targetType == typeof(UInt32) || targetType == typeof(UInt32?))
			{
				return UInt32.Parse(value, CultureInfo.InvariantCulture);
			}
			if (targetType == typeof(UInt64) || targetType == typeof(UInt64?))
			{
				return UInt64.Parse(value, CultureInfo.InvariantCulture);
			}
			if (targetType == typeof(float) || targetType == typeof(float?))
			{
				return float.Parse(value, CultureInfo.InvariantCulture);
			}
			if (targetType == typeof(double) || targetType == typeof(double?))
			{
				return double.Parse(value, CultureInfo.InvariantCulture);
			}
			if (targetType == typeof(decimal) || targetType == typeof(decimal?))
			{
				return decimal.Parse(value, CultureInfo.InvariantCulture);
			}
			if (targetType == typeof(byte) || targetType == typeof(byte?))
			{
				return byte.Parse(value, CultureInfo.InvariantCulture);
			}

			// Frequently used structure
			if (targetType == typeof(TimeSpan) || targetType == typeof(TimeSpan?))
			{
				// Reverses the tick format written by ToString, so "15000000" becomes 1.5 seconds.
				return TimeSpan.FromTicks(Int64.Parse(value, CultureInfo.InvariantCulture));
			}
			if (targetType == typeof(DateTime) || targetType == typeof(DateTime?))
			{
				return DateTime.Parse(value, CultureInfo.InvariantCulture);
			}
			if (targetType == typeof(DateTimeOffset) || targetType == typeof(DateTimeOffset?))
			{
				return DateTimeOffset.Parse(value, CultureInfo.InvariantCulture);
			}

			// Generic enum type
			if (typeof(Enum).IsAssignableFrom(targetType))
			{
				// Enum.Parse is called with ignoreCase true, so a stored name matches in any
				// letter case, and comma-separated flag names are combined back.
				return Enum.Parse(targetType, value, true);
			}

			// A nullable enum type is parsed as its underlying enum type.
			if (Nullable.GetUnderlyingType(targetType) != null
				&& typeof(Enum).IsAssignableFrom(targetType.GenericTypeArguments[0]))
			{
				// For Nullable<T>, GenericTypeArguments[0] is T, so an enum T is parsed and the
				// boxed member serves as the nullable value.
				return Enum.Parse(targetType.GenericTypeArguments[0], value, true);
			}

			// complex type, offload to specific implementation.
			return FromStringCore(value, targetType);
		}

		[SuppressMessage("velnenex.Usage", "NV2005", Justification = "No complexity here")]
		[SuppressMessage("Microsoft.Performance", "CA1800", Justification = "Increase readability")]
		public object FromStream(Stream stream, Type targetType)
		{
			// A zero-length stream, such as the Stream.Null that ToStream returns for null, yields
			// null for any target type.
			if (stream.Length == 0)
			{
				return null;
			}

			// Base structure
			if (targetType == typeof(string))
			{
				// Each branch reads the stream once through AsString, then parses the text exactly
				// as FromString does.
				return AsString(stream);
			}
			if (targetType == typeof(bool) || targetType == typeof(bool?))
			{
				return Boolean.Parse(AsString(stream));
			}
			if (targetType == typeof(Int16) || targetType == typeof(Int16?))
			{
				return Int16.Parse(AsString(stream), CultureInfo.InvariantCulture);
			}
			if (targetType == typeof(Int32) || targetType == typeof(Int32?))
			{
				return Int32.Parse(AsString(stream), CultureInfo.InvariantCulture);
			}
			if (targetType == typeof(Int64) || targetType == typeof(Int64?))
			{
				return Int64.Parse(AsString(stream), CultureInfo.InvariantCulture);
			}
			if (targetType == typeof(UInt16) || targetType == typeof(UInt16?))
			{
				return UInt16.Parse(AsString(stream), CultureInfo.InvariantCulture);
			}
			if (targetType == typeof(UInt32) || targetType == typeof(UInt32?))
			{
				return UInt32.Parse(AsString(stream), CultureInfo.InvariantCulture);
			}
			if (targetType == typeof(UInt64) || targetType == typeof(UInt64?))
			{
				return UInt64.Parse(AsString(stream), CultureInfo.InvariantCulture);
			}
			if (targetType == typeof(float) || targetType == typeof(float?))
			{
				return float.Parse(AsString(stream), CultureInfo.InvariantCulture);
			}
			if (targetType == typeof(double) || targetType == typeof(double?))
			{
				return double.Parse(AsString(stream), CultureInfo.InvariantCulture);
			}
			if (targetType == typeof(decimal) || targetType == typeof(decimal?))
			{
				return decimal.Parse(AsString(stream), CultureInfo.InvariantCulture);
			}
			if (targetType == typeof(byte) || targetType == typeof(byte?))
			{
				return byte.Parse(AsString(stream), CultureInfo.InvariantCulture);
			}

			// Frequently used structure
			if (targetType == typeof(TimeSpan) || targetType == typeof(TimeSpan?))
			{
				// Same tick-count format as FromString, read from the stream text.
				return TimeSpan.FromTicks(Int64.Parse(AsString(stream), CultureInfo.InvariantCulture));
			}
			if (targetType == typeof(DateTime) || targetType == typeof(DateTime?))
			{
				return DateTime.Parse(AsString(stream), CultureInfo.InvariantCulture);
			}
			if (targetType == typeof(DateTimeOffset) || targetType == typeof(DateTimeOffset?))
			{
				return DateTimeOffset.Parse(AsString(stream), CultureInfo.InvariantCulture);
			}

			// Generic enum type
			if (typeof(Enum).IsAssignableFrom(targetType))
			{
				return Enum.Parse(targetType, AsString(stream), true);
			}

			// Nullable<T> of an enum T does not derive from Enum, so the IsAssignableFrom check
			// above misses it; this branch parses the stream text as T instead.
			if (Nullable.GetUnderlyingType(targetType) != null
				&& typeof(Enum).IsAssignableFrom(targetType.GenericTypeArguments[0]))
			{
				return Enum.Parse(targetType.GenericTypeArguments[0], AsString(stream), true);
			}

			// complex type, offload to specific implementation.
			return FromStreamCore(stream, targetType);
		}

		/// <summary>
		/// Writes the text into a new MemoryStream using StreamWriter's default UTF-8 encoding.
		/// </summary>
		protected Stream AsStream(string value)
		{
			var stream =  new MemoryStream();
			var writer = new StreamWriter(stream);
			writer.Write(value);
			// Flush pushes the buffered characters into the MemoryStream; without it the stream
			// could still be empty.
			writer.Flush();
			// Rewinding lets the caller read from the start. The writer is left undisposed because
			// disposing it would also close the returned stream.
			stream.Position = 0;

			return stream;
		}

		/// <summary>
		/// Converts the stream content to text through the ReadToEnd extension, which every
		/// FromStream branch uses before parsing.
		/// </summary>
		protected string AsString(Stream stream)
		{
			return stream.ReadToEnd();
		}
	}
}
