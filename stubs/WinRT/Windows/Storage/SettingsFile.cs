// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace Windows.Storage
{
	/// <summary>
	/// A settings tree (values and named sub-containers) kept in one JSON file; every change is written through
	/// at once (to a scratch file that then replaces the old one).
	/// </summary>
	internal sealed class SettingsFile
	{
		private readonly string _path;

		public SettingsFile(string path)
		{
			_path = path;
			Root = new Node();
			if (File.Exists(path))
			{
				try
				{
					using (var document = JsonDocument.Parse(File.ReadAllText(path)))
					{
						Root = ReadNode(document.RootElement);
					}
				}
				catch (JsonException)
				{
					Root = new Node();
				}
			}
		}

		public object Gate { get; } = new object();

		public Node Root { get; }

		public sealed class Node
		{
			public Dictionary<string, object> Values { get; } = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
			public Dictionary<string, Node> Containers { get; } = new Dictionary<string, Node>(StringComparer.OrdinalIgnoreCase);
		}

		/// <summary>Writes the whole tree; call it holding <see cref="Gate"/>.</summary>
		public void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(_path));
			var scratch = _path + ".tmp";
			using (var stream = File.Create(scratch))
			using (var writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true }))
			{
				WriteNode(writer, Root);
			}
			File.Move(scratch, _path, overwrite: true);
		}

		/// <summary>Checks that the platform can store <paramref name="value"/> and gives the copy to keep.</summary>
		public static object Admit(object value)
		{
			switch (value)
			{
				case bool _:
				case byte _:
				case short _:
				case ushort _:
				case int _:
				case uint _:
				case long _:
				case ulong _:
				case float _:
				case double _:
				case char _:
				case string _:
				case DateTimeOffset _:
				case TimeSpan _:
				case Guid _:
					return value;
				case byte[] bytes:
					return bytes.ToArray();
				default:
					// Point, Size, Rect and ApplicationDataCompositeValue values are refused here,
					// though the platform's settings store them. No size is checked either, while
					// the platform limits each setting to 8 KB.
					throw new ArgumentException("Data of this type is not supported: " + (value?.GetType().FullName ?? "null"), nameof(value));
			}
		}

		/// <summary>What a reader gets: arrays are copies, as the platform hands out fresh arrays.</summary>
		public static object Hand(object value) => value is byte[] bytes ? bytes.ToArray() : value;

		private static void WriteNode(Utf8JsonWriter writer, Node node)
		{
			writer.WriteStartObject();
			writer.WriteStartObject("values");
			foreach (var pair in node.Values)
			{
				writer.WriteStartObject(pair.Key);
				writer.WriteString("type", pair.Value.GetType().Name);
				writer.WritePropertyName("value");
				WriteValue(writer, pair.Value);
				writer.WriteEndObject();
			}
			writer.WriteEndObject();
			writer.WriteStartObject("containers");
			foreach (var pair in node.Containers)
			{
				writer.WritePropertyName(pair.Key);
				WriteNode(writer, pair.Value);
			}
			writer.WriteEndObject();
			writer.WriteEndObject();
		}

		private static void WriteValue(Utf8JsonWriter writer, object value)
		{
			switch (value)
			{
				case bool v: writer.WriteBooleanValue(v); break;
				case byte v: writer.WriteNumberValue(v); break;
				case short v: writer.WriteNumberValue(v); break;
				case ushort v: writer.WriteNumberValue(v); break;
				case int v: writer.WriteNumberValue(v); break;
				case uint v: writer.WriteNumberValue(v); break;
				case long v: writer.WriteNumberValue(v); break;
				case ulong v: writer.WriteNumberValue(v); break;
				case float v: writer.WriteStringValue(v.ToString("R", global::System.Globalization.CultureInfo.InvariantCulture)); break;
				case double v: writer.WriteStringValue(v.ToString("R", global::System.Globalization.CultureInfo.InvariantCulture)); break;
				case char v: writer.WriteStringValue(v.ToString()); break;
				case string v: writer.WriteStringValue(v); break;
				case DateTimeOffset v: writer.WriteStringValue(v.ToString("O", global::System.Globalization.CultureInfo.InvariantCulture)); break;
				case TimeSpan v: writer.WriteNumberValue(v.Ticks); break;
				case Guid v: writer.WriteStringValue(v); break;
				case byte[] v: writer.WriteBase64StringValue(v); break;
				default: writer.WriteNullValue(); break;
			}
		}

		private static Node ReadNode(JsonElement element)
		{
			var node = new Node();
			if (element.TryGetProperty("values", out var values))
			{
				foreach (var property in values.EnumerateObject())
				{
					var value = ReadValue(property.Value.GetProperty("type").GetString(), property.Value.GetProperty("value"));
					if (value != null) node.Values[property.Name] = value;
				}
			}
			if (element.TryGetProperty("containers", out var containers))
			{
				foreach (var property in containers.EnumerateObject())
				{
					node.Containers[property.Name] = ReadNode(property.Value);
				}
			}
			return node;
		}

		private static object ReadValue(string type, JsonElement value)
		{
			var invariant = global::System.Globalization.CultureInfo.InvariantCulture;
			switch (type)
			{
				case nameof(Boolean): return value.GetBoolean();
				case nameof(Byte): return value.GetByte();
				case nameof(Int16): return value.GetInt16();
				case nameof(UInt16): return value.GetUInt16();
				case nameof(Int32): return value.GetInt32();
				case nameof(UInt32): return value.GetUInt32();
				case nameof(Int64): return value.GetInt64();
				case nameof(UInt64): return value.GetUInt64();
				case nameof(Single): return float.Parse(value.GetString(), invariant);
				case nameof(Double): return double.Parse(value.GetString(), invariant);
				case nameof(Char): return value.GetString()[0];
				case nameof(String): return value.GetString();
				case nameof(DateTimeOffset): return DateTimeOffset.Parse(value.GetString(), invariant, global::System.Globalization.DateTimeStyles.RoundtripKind);
				case nameof(TimeSpan): return TimeSpan.FromTicks(value.GetInt64());
				case nameof(Guid): return value.GetGuid();
				case "Byte[]": return value.GetBytesFromBase64();
				default: return null;
			}
		}
	}
}
