namespace Solridex.Support.Serialization {
	
	
	/// <summary>
	/// Serializer implementation for the System.Int32 Portable Class Library type.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
	internal sealed class System_Int32_StaticSerializer : global::Umbrella.Web.Serialization.Json.IStaticSerializer<int>, global::Umbrella.Web.Serialization.Json.IStaticSerializer {
		
		// Singleton pattern.
		private static global::Umbrella.Web.Serialization.Json.IStaticSerializer<int> _instance;
		
		public static global::Umbrella.Web.Serialization.Json.IStaticSerializer<int> Instance {
			get {
				return _instance ?? (_instance = new System_Int32_StaticSerializer());
			}
		}
		
		private System_Int32_StaticSerializer() {
		}
		
		object global::Umbrella.Web.Serialization.Json.IStaticSerializer.Deserialize(global::Umbrella.Web.Serialization.Json.JsonReader reader, char firstChar, out char? overChar) {
			return this.Deserialize(reader, firstChar, out overChar);
		}
		
		public int Deserialize(global::Umbrella.Web.Serialization.Json.JsonReader reader, char firstChar, out char? overChar) {
			return global::Umbrella.Web.Serialization.Json.JsonReaderExtension.ReadInteger(reader, firstChar, out overChar);
		}
		
		void global::Umbrella.Web.Serialization.Json.IStaticSerializer.Serialize(global::Umbrella.Web.Serialization.Json.JsonWriter writer, object value) {
			this.Serialize(writer, ((int)(value)));
		}
		
		public void Serialize(global::Umbrella.Web.Serialization.Json.JsonWriter writer, int value) {
			writer.Write(((long)(value)));
		}
	}
	
	/// <summary>
	/// Serializer implementation for the System.Int16 Portable Class Library type.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
	internal sealed class System_Int16_StaticSerializer : global::Umbrella.Web.Serialization.Json.IStaticSerializer<short>, global::Umbrella.Web.Serialization.Json.IStaticSerializer {
		
		// Singleton pattern.
		private static global::Umbrella.Web.Serialization.Json.IStaticSerializer<short> _instance;
		
		public static global::Umbrella.Web.Serialization.Json.IStaticSerializer<short> Instance {
			get {
				return _instance ?? (_instance = new System_Int16_StaticSerializer());
			}
		}
		
		private System_Int16_StaticSerializer() {
		}
		
		object global::Umbrella.Web.Serialization.Json.IStaticSerializer.Deserialize(global::Umbrella.Web.Serialization.Json.JsonReader reader, char firstChar, out char? overChar) {
			return this.Deserialize(reader, firstChar, out overChar);
		}
		
		public short Deserialize(global::Umbrella.Web.Serialization.Json.JsonReader reader, char firstChar, out char? overChar) {
			return global::Umbrella.Web.Serialization.Json.JsonReaderExtension.ReadShort(reader, firstChar, out overChar);
		}
		
		void global::Umbrella.Web.Serialization.Json.IStaticSerializer.Serialize(global::Umbrella.Web.Serialization.Json.JsonWriter writer, object value) {
			this.Serialize(writer, ((short)(value)));
		}
		
		public void Serialize(global::Umbrella.Web.Serialization.Json.JsonWriter writer, short value) {
			writer.Write(((int)(value)));
		}
	}
	
	/// <summary>
	/// Serializer implementation for the System.UInt64 Portable Class Library type.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
	internal sealed class System_UInt64_StaticSerializer : global::Umbrella.Web.Serialization.Json.IStaticSerializer<ulong>, global::Umbrella.Web.Serialization.Json.IStaticSerializer {
		
		// Singleton pattern.
		private static global::Umbrella.Web.Serialization.Json.IStaticSerializer<ulong> _instance;
		
		public static global::Umbrella.Web.Serialization.Json.IStaticSerializer<ulong> Instance {
			get {
				return _instance ?? (_instance = new System_UInt64_StaticSerializer());
			}
		}
		
		private System_UInt64_StaticSerializer() {
		}
		
		object global::Umbrella.Web.Serialization.Json.IStaticSerializer.Deserialize(global::Umbrella.Web.Serialization.Json.JsonReader reader, char firstChar, out char? overChar) {
			return this.Deserialize(reader, firstChar, out overChar);
		}
		
		public ulong Deserialize(global::Umbrella.Web.Serialization.Json.JsonReader reader, char firstChar, out char? overChar) {
			return global::Umbrella.Web.Serialization.Json.JsonReaderExtension.ReadUnsignedLong(reader, firstChar, out overChar);
		}
		
		void global::Umbrella.Web.Serialization.Json.IStaticSerializer.Serialize(global::Umbrella.Web.Serialization.Json.JsonWriter writer, object value) {
			this.Serialize(writer, ((ulong)(value)));
		}
		
		public void Serialize(global::Umbrella.Web.Serialization.Json.JsonWriter writer, ulong value) {
			writer.Write(value);
		}
	}
	
	/// <summary>
	/// Serializer implementation for the System.UInt32 Portable Class Library type.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
	internal sealed class System_UInt32_StaticSerializer : global::Umbrella.Web.Serialization.Json.IStaticSerializer<uint>, global::Umbrella.Web.Serialization.Json.IStaticSerializer {
		
		// Singleton pattern.
		private static global::Umbrella.Web.Serialization.Json.IStaticSerializer<uint> _instance;
		
		public static global::Umbrella.Web.Serialization.Json.IStaticSerializer<uint> Instance {
			get {
				return _instance ?? (_instance = new System_UInt32_StaticSerializer());
			}
		}
		
		private System_UInt32_StaticSerializer() {
		}
		
		object global::Umbrella.Web.Serialization.Json.IStaticSerializer.Deserialize(global::Umbrella.Web.Serialization.Json.JsonReader reader, char firstChar, out char? overChar) {
			return this.Deserialize(reader, firstChar, out overChar);
		}
		
		public uint Deserialize(global::Umbrella.Web.Serialization.Json.JsonReader reader, char firstChar, out char? overChar) {
			return global::Umbrella.Web.Serialization.Json.JsonReaderExtension.ReadUnsignedInteger(reader, firstChar, out overChar);
		}
		
		void global::Umbrella.Web.Serialization.Json.IStaticSerializer.Serialize(global::Umbrella.Web.Serialization.Json.JsonWriter writer, object value) {
			this.Serialize(writer, ((uint)(value)));
		}
		
		public void Serialize(global::Umbrella.Web.Serialization.Json.JsonWriter writer, uint value) {
			writer.Write(value);
		}
	}
	
	/// <summary>
	/// Serializer implementation for the System.UInt16 Portable Class Library type.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
	internal sealed class System_UInt16_StaticSerializer : global::Umbrella.Web.Serialization.Json.IStaticSerializer<ushort>, global::Umbrella.Web.Serialization.Json.IStaticSerializer {
		
		// Singleton pattern.
		private static global::Umbrella.Web.Serialization.Json.IStaticSerializer<ushort> _instance;
		
		public static global::Umbrella.Web.Serialization.Json.IStaticSerializer<ushort> Instance {
			get {
				return _instance ?? (_instance = new System_UInt16_StaticSerializer());
			}
		}
		
		private System_UInt16_StaticSerializer() {
		}
		
		object global::Umbrella.Web.Serialization.Json.IStaticSerializer.Deserialize(global::Umbrella.Web.Serialization.Json.JsonReader reader, char firstChar, out char? overChar) {
			return this.Deserialize(reader, firstChar, out overChar);
		}
		
		public ushort Deserialize(global::Umbrella.Web.Serialization.Json.JsonReader reader, char firstChar, out char? overChar) {
			return global::Umbrella.Web.Serialization.Json.JsonReaderExtension.ReadUnsignedShort(reader, firstChar, out overChar);
		}
		
		void global::Umbrella.Web.Serialization.Json.IStaticSerializer.Serialize(global::Umbrella.Web.Serialization.Json.JsonWriter writer, object value) {
			this.Serialize(writer, ((ushort)(value)));
		}
		
		public void Serialize(global::Umbrella.Web.Serialization.Json.JsonWriter writer, ushort value) {
			writer.Write(((int)(value)));
		}
	}
	
	/// <summary>
	/// Serializer implementation for the System.Byte Portable Class Library type.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
	internal sealed class System_Byte_StaticSerializer : global::Umbrella.Web.Serialization.Json.IStaticSerializer<byte>, global::Umbrella.Web.Serialization.Json.IStaticSerializer {
		
		// Singleton pattern.
		private static global::Umbrella.Web.Serialization.Json.IStaticSerializer<byte> _instance;
		
		public static global::Umbrella.Web.Serialization.Json.IStaticSerializer<byte> Instance {
			get {
				return _instance ?? (_instance = new System_Byte_StaticSerializer());
			}
		}
		
		private System_Byte_StaticSerializer() {
		}
		
		object global::Umbrella.Web.Serialization.Json.IStaticSerializer.Deserialize(global::Umbrella.Web.Serialization.Json.JsonReader reader, char firstChar, out char? overChar) {
			return this.Deserialize(reader, firstChar, out overChar);
		}
		
		public byte Deserialize(global::Umbrella.Web.Serialization.Json.JsonReader reader, char firstChar, out char? overChar) {
			return global::Umbrella.Web.Serialization.Json.JsonReaderExtension.ReadByte(reader, firstChar, out overChar);
		}
		
		void global::Umbrella.Web.Serialization.Json.IStaticSerializer.Serialize(global::Umbrella.Web.Serialization.Json.JsonWriter writer, object value) {
			this.Serialize(writer, ((byte)(value)));
		}
		
		public void Serialize(global::Umbrella.Web.Serialization.Json.JsonWriter writer, byte value) {
			writer.Write(((int)(value)));
		}
	}
	
	/// <summary>
	/// Serializer implementation for the System.Double Portable Class Library type.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
	internal sealed class System_Double_StaticSerializer : global::Umbrella.Web.Serialization.Json.IStaticSerializer<double>, global::Umbrella.Web.Serialization.Json.IStaticSerializer {
		
		// Singleton pattern.
		private static global::Umbrella.Web.Serialization.Json.IStaticSerializer<double> _instance;
		
		public static global::Umbrella.Web.Serialization.Json.IStaticSerializer<double> Instance {
			get {
				return _instance ?? (_instance = new System_Double_StaticSerializer());
			}
		}
		
		private System_Double_StaticSerializer() {
		}
		
		object global::Umbrella.Web.Serialization.Json.IStaticSerializer.Deserialize(global::Umbrella.Web.Serialization.Json.JsonReader reader, char firstChar, out char? overChar) {
			return this.Deserialize(reader, firstChar, out overChar);
		}
		
		public double Deserialize(global::Umbrella.Web.Serialization.Json.JsonReader reader, char firstChar, out char? overChar) {
			return global::Umbrella.Web.Serialization.Json.JsonReaderExtension.ReadDouble(reader, firstChar, out overChar);
		}
		
		void global::Umbrella.Web.Serialization.Json.IStaticSerializer.Serialize(global::Umbrella.Web.Serialization.Json.JsonWriter writer, object value) {
			this.Serialize(writer, ((double)(value)));
		}
		
		public void Serialize(global::Umbrella.Web.Serialization.Json.JsonWriter writer, double value) {
			writer.Write(((double)(value)));
		}
	}
	
	/// <summary>
	/// Serializer implementation for the System.Single Portable Class Library type.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
	internal sealed class System_Single_StaticSerializer : global::Umbrella.Web.Serialization.Json.IStaticSerializer<float>, global::Umbrella.Web.Serialization.Json.IStaticSerializer {
		
		// Singleton pattern.
		private static global::Umbrella.Web.Serialization.Json.IStaticSerializer<float> _instance;
		
		public static global::Umbrella.Web.Serialization.Json.IStaticSerializer<float> Instance {
			get {
				return _instance ?? (_instance = new System_Single_StaticSerializer());
			}
		}
		
		private System_Single_StaticSerializer() {
		}
		
		object global::Umbrella.Web.Serialization.Json.IStaticSerializer.Deserialize(global::Umbrella.Web.Serialization.Json.JsonReader reader, char firstChar, out char? overChar) {
			return this.Deserialize(reader, firstChar, out overChar);
		}
		
		public float Deserialize(global::Umbrella.Web.Serialization.Json.JsonReader reader, char firstChar, out char? overChar) {
			return global::Umbrella.Web.Serialization.Json.JsonReaderExtension.ReadFloat(reader, firstChar, out overChar);
		}
		
		void global::Umbrella.Web.Serialization.Json.IStaticSerializer.Serialize(global::Umbrella.Web.Serialization.Json.JsonWriter writer, object value) {
			this.Serialize(writer, ((float)(value)));
		}
		
		public void Serialize(global::Umbrella.Web.Serialization.Json.JsonWriter writer, float value) {
			writer.Write(((float)(value)));
		}
	}
	
	/// <summary>
	/// Serializer implementation for the System.Decimal Portable Class Library type.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
	internal sealed class System_Decimal_StaticSerializer : global::Umbrella.Web.Serialization.Json.IStaticSerializer<decimal>, global::Umbrella.Web.Serialization.Json.IStaticSerializer {
		
		// Singleton pattern.
		private static global::Umbrella.Web.Serialization.Json.IStaticSerializer<decimal> _instance;
		
		public static global::Umbrella.Web.Serialization.Json.IStaticSerializer<decimal> Instance {
			get {
				return _instance ?? (_instance = new System_Decimal_StaticSerializer());
			}
		}
		
		private System_Decimal_StaticSerializer() {
		}
		
		object global::Umbrella.Web.Serialization.Json.IStaticSerializer.Deserialize(global::Umbrella.Web.Serialization.Json.JsonReader reader, char firstChar, out char? overChar) {
			return this.Deserialize(reader, firstChar, out overChar);
		}
		
		public decimal Deserialize(global::Umbrella.Web.Serialization.Json.JsonReader reader, char firstChar, out char? overChar) {
			return global::Umbrella.Web.Serialization.Json.JsonReaderExtension.ReadDecimal(reader, firstChar, out overChar);
		}
		
		void global::Umbrella.Web.Serialization.Json.IStaticSerializer.Serialize(global::Umbrella.Web.Serialization.Json.JsonWriter writer, object value) {
			this.Serialize(writer, ((decimal)(value)));
		}
		
		public void Serialize(global::Umbrella.Web.Serialization.Json.JsonWriter writer, decimal value) {
			writer.Write(value);
		}
	}
	
	/// <summary>
	/// Serializer implementation for the System.Boolean Portable Class Library type.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
	internal sealed class System_Boolean_StaticSerializer : global::Umbrella.Web.Serialization.Json.IStaticSerializer<bool>, global::Umbrella.Web.Serialization.Json.IStaticSerializer {
		
		// Singleton pattern.
		private static global::Umbrella.Web.Serialization.Json.IStaticSerializer<bool> _instance;
		
		public static global::Umbrella.Web.Serialization.Json.IStaticSerializer<bool> Instance {
			get {
				return _instance ?? (_instance = new System_Boolean_StaticSerializer());
			}
		}
		
		private System_Boolean_StaticSerializer() {
		}
		
		object global::Umbrella.Web.Serialization.Json.IStaticSerializer.Deserialize(global::Umbrella.Web.Serialization.Json.JsonReader reader, char firstChar, out char? overChar) {
			return this.Deserialize(reader, firstChar, out overChar);
		}
		
		public bool Deserialize(global::Umbrella.Web.Serialization.Json.JsonReader reader, char firstChar, out char? overChar) {
			return global::Umbrella.Web.Serialization.Json.JsonReaderExtension.ReadBoolean(reader, firstChar, out overChar);
		}
		
		void global::Umbrella.Web.Serialization.Json.IStaticSerializer.Serialize(global::Umbrella.Web.Serialization.Json.JsonWriter writer, object value) {
			this.Serialize(writer, ((bool)(value)));
		}
		
		public void Serialize(global::Umbrella.Web.Serialization.Json.JsonWriter writer, bool value) {
			writer.Write(value);
		}
	}
	
	/// <summary>
	/// Serializer implementation for the System.DateTime Portable Class Library type.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
	internal sealed class System_DateTime_StaticSerializer : global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::System.DateTime>, global::Umbrella.Web.Serialization.Json.IStaticSerializer {
		
		// Singleton pattern.
		private static global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::System.DateTime> _instance;
		
		public static global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::System.DateTime> Instance {
			get {
				return _instance ?? (_instance = new System_DateTime_StaticSerializer());
			}
		}
		
		private System_DateTime_StaticSerializer() {
		}
		
		object global::Umbrella.Web.Serialization.Json.IStaticSerializer.Deserialize(global::Umbrella.Web.Serialization.Json.JsonReader reader, char firstChar, out char? overChar) {
			return this.Deserialize(reader, firstChar, out overChar);
		}
		
		public global::System.DateTime Deserialize(global::Umbrella.Web.Serialization.Json.JsonReader reader, char firstChar, out char? overChar) {
			return global::System.DateTime.Parse(global::Umbrella.Web.Serialization.Json.JsonReaderExtension.ReadString(reader, firstChar, out overChar), global::System.Globalization.CultureInfo.InvariantCulture, global::System.Globalization.DateTimeStyles.RoundtripKind);
		}
		
		void global::Umbrella.Web.Serialization.Json.IStaticSerializer.Serialize(global::Umbrella.Web.Serialization.Json.JsonWriter writer, object value) {
			this.Serialize(writer, ((global::System.DateTime)(value)));
		}
		
		public void Serialize(global::Umbrella.Web.Serialization.Json.JsonWriter writer, global::System.DateTime value) {
			writer.WriteStringValue(value.ToString("o", global::System.Globalization.CultureInfo.InvariantCulture));
		}
	}
	
	/// <summary>
	/// Serializer implementation for the System.DateTimeOffset Portable Class Library type.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
	internal sealed class System_DateTimeOffset_StaticSerializer : global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::System.DateTimeOffset>, global::Umbrella.Web.Serialization.Json.IStaticSerializer {
		
		// Singleton pattern.
		private static global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::System.DateTimeOffset> _instance;
		
		public static global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::System.DateTimeOffset> Instance {
			get {
				return _instance ?? (_instance = new System_DateTimeOffset_StaticSerializer());
			}
		}
		
		private System_DateTimeOffset_StaticSerializer() {
		}
		
		object global::Umbrella.Web.Serialization.Json.IStaticSerializer.Deserialize(global::Umbrella.Web.Serialization.Json.JsonReader reader, char firstChar, out char? overChar) {
			return this.Deserialize(reader, firstChar, out overChar);
		}
		
		public global::System.DateTimeOffset Deserialize(global::Umbrella.Web.Serialization.Json.JsonReader reader, char firstChar, out char? overChar) {
			return global::System.DateTimeOffset.Parse(global::Umbrella.Web.Serialization.Json.JsonReaderExtension.ReadString(reader, firstChar, out overChar), global::System.Globalization.CultureInfo.InvariantCulture);
		}
		
		void global::Umbrella.Web.Serialization.Json.IStaticSerializer.Serialize(global::Umbrella.Web.Serialization.Json.JsonWriter writer, object value) {
			this.Serialize(writer, ((global::System.DateTimeOffset)(value)));
		}
		
		public void Serialize(global::Umbrella.Web.Serialization.Json.JsonWriter writer, global::System.DateTimeOffset value) {
			writer.WriteStringValue(value.ToString("o", global::System.Globalization.CultureInfo.InvariantCulture));
		}
	}
	
	/// <summary>
	/// Serializer implementation for the System.TimeSpan Portable Class Library type.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
	internal sealed class System_TimeSpan_StaticSerializer : global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::System.TimeSpan>, global::Umbrella.Web.Serialization.Json.IStaticSerializer {
		
		// Singleton pattern.
		private static global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::System.TimeSpan> _instance;
		
		public static global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::System.TimeSpan> Instance {
			get {
				return _instance ?? (_instance = new System_TimeSpan_StaticSerializer());
			}
		}
		
		private System_TimeSpan_StaticSerializer() {
		}
		
		object global::Umbrella.Web.Serialization.Json.IStaticSerializer.Deserialize(global::Umbrella.Web.Serialization.Json.JsonReader reader, char firstChar, out char? overChar) {
			return this.Deserialize(reader, firstChar, out overChar);
		}
		
		public global::System.TimeSpan Deserialize(global::Umbrella.Web.Serialization.Json.JsonReader reader, char firstChar, out char? overChar) {
			return global::System.TimeSpan.Parse(global::Umbrella.Web.Serialization.Json.JsonReaderExtension.ReadString(reader, firstChar, out overChar), global::System.Globalization.CultureInfo.InvariantCulture);
		}
		
		void global::Umbrella.Web.Serialization.Json.IStaticSerializer.Serialize(global::Umbrella.Web.Serialization.Json.JsonWriter writer, object value) {
			this.Serialize(writer, ((global::System.TimeSpan)(value)));
		}
		
		public void Serialize(global::Umbrella.Web.Serialization.Json.JsonWriter writer, global::System.TimeSpan value) {
			writer.WriteStringValue(value.ToString());
		}
	}

	/// <summary>
	/// Serializer implementation for the System.Nullable`1[System.Int64] Portable Class Library type.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
	internal sealed class NullableOfSystem_Int64_StaticSerializer : global::Umbrella.Web.Serialization.Json.IStaticSerializer<long?>, global::Umbrella.Web.Serialization.Json.IStaticSerializer {
		
		// Singleton pattern.
		private static global::Umbrella.Web.Serialization.Json.IStaticSerializer<long?> _instance;
		
		public static global::Umbrella.Web.Serialization.Json.IStaticSerializer<long?> Instance {
			get {
				return _instance ?? (_instance = new NullableOfSystem_Int64_StaticSerializer());
			}
		}
		
		private NullableOfSystem_Int64_StaticSerializer() {
		}
		
		object global::Umbrella.Web.Serialization.Json.IStaticSerializer.Deserialize(global::Umbrella.Web.Serialization.Json.JsonReader reader, char firstChar, out char? overChar) {
			return this.Deserialize(reader, firstChar, out overChar);
		}
		
		public long? Deserialize(global::Umbrella.Web.Serialization.Json.JsonReader reader, char firstChar, out char? overChar) {
			return global::Umbrella.Web.Serialization.Json.JsonReaderExtension.ReadNullableLong(reader, firstChar, out overChar);
		}
		
		void global::Umbrella.Web.Serialization.Json.IStaticSerializer.Serialize(global::Umbrella.Web.Serialization.Json.JsonWriter writer, object value) {
			this.Serialize(writer, ((long?)(value)));
		}
		
		public void Serialize(global::Umbrella.Web.Serialization.Json.JsonWriter writer, long? value) {
			if ((value != null)) {
				writer.Write(((long)(value.Value)));
			}
			else {
				writer.WriteNullValue();
			}
		}
	}
	
	/// <summary>
	/// Serializer implementation for the System.Nullable`1[System.Int32] Portable Class Library type.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
	internal sealed class NullableOfSystem_Int32_StaticSerializer : global::Umbrella.Web.Serialization.Json.IStaticSerializer<int?>, global::Umbrella.Web.Serialization.Json.IStaticSerializer {
		
		// Singleton pattern.
		private static global::Umbrella.Web.Serialization.Json.IStaticSerializer<int?> _instance;
		
		public static global::Umbrella.Web.Serialization.Json.IStaticSerializer<int?> Instance {
			get {
				return _instance ?? (_instance = new NullableOfSystem_Int32_StaticSerializer());
			}
		}
		
		private NullableOfSystem_Int32_StaticSerializer() {
		}
		
		object global::Umbrella.Web.Serialization.Json.IStaticSerializer.Deserialize(global::Umbrella.Web.Serialization.Json.JsonReader reader, char firstChar, out char? overChar) {
			return this.Deserialize(reader, firstChar, out overChar);
		}
		
		public int? Deserialize(global::Umbrella.Web.Serialization.Json.JsonReader reader, char firstChar, out char? overChar) {
			return global::Umbrella.Web.Serialization.Json.JsonReaderExtension.ReadNullableInteger(reader, firstChar, out overChar);
		}
		
		void global::Umbrella.Web.Serialization.Json.IStaticSerializer.Serialize(global::Umbrella.Web.Serialization.Json.JsonWriter writer, object value) {
			this.Serialize(writer, ((int?)(value)));
		}
		
		public void Serialize(global::Umbrella.Web.Serialization.Json.JsonWriter writer, int? value) {
			if ((value != null)) {
				writer.Write(((long)(value.Value)));
			}
			else {
				writer.WriteNullValue();
			}
		}
	}
	
	/// <summary>
	/// Serializer implementation for the System.Nullable`1[System.Int16] Portable Class Library type.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
	internal sealed class NullableOfSystem_Int16_StaticSerializer : global::Umbrella.Web.Serialization.Json.IStaticSerializer<short?>, global::Umbrella.Web.Serialization.Json.IStaticSerializer {
		
		// Singleton pattern.
		private static global::Umbrella.Web.Serialization.Json.IStaticSerializer<short?> _instance;
		
		public static global::Umbrella.Web.Serialization.Json.IStaticSerializer<short?> Instance {
			get {
				return _instance ?? (_instance = new NullableOfSystem_Int16_StaticSerializer());
			}
		}
		
		private NullableOfSystem_Int16_StaticSerializer() {
		}
		
		object global::Umbrella.Web.Serialization.Json.IStaticSerializer.Deserialize(global::Umbrella.Web.Serialization.Json.JsonReader reader, char firstChar, out char? overChar) {
			return this.Deserialize(reader, firstChar, out overChar);
		}
		
		public short? Deserialize(global::Umbrella.Web.Serialization.Json.JsonReader reader, char firstChar, out char? overChar) {
			return global::Umbrella.Web.Serialization.Json.JsonReaderExtension.ReadNullableShort(reader, firstChar, out overChar);
		}
		
		void global::Umbrella.Web.Serialization.Json.IStaticSerializer.Serialize(global::Umbrella.Web.Serialization.Json.JsonWriter writer, object value) {
			this.Serialize(writer, ((short?)(value)));
		}
		
		public void Serialize(global::Umbrella.Web.Serialization.Json.JsonWriter writer, short? value) {
			if ((value != null)) {
				writer.Write(((int)(value.Value)));
			}
			else {
				writer.WriteNullValue();
			}
		}
	}
	
	/// <summary>
	/// Serializer implementation for the System.Nullable`1[System.UInt64] Portable Class Library type.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
	internal sealed class NullableOfSystem_UInt64_StaticSerializer : global::Umbrella.Web.Serialization.Json.IStaticSerializer<ulong?>, global::Umbrella.Web.Serialization.Json.IStaticSerializer {
		
		// Singleton pattern.
		private static global::Umbrella.Web.Serialization.Json.IStaticSerializer<ulong?> _instance;
		
		public static global::Umbrella.Web.Serialization.Json.IStaticSerializer<ulong?> Instance {
			get {
				return _instance ?? (_instance = new NullableOfSystem_UInt64_StaticSerializer());
			}
		}
		
		private NullableOfSystem_UInt64_StaticSerializer() {
		}
		
		object global::Umbrella.Web.Serialization.Json.IStaticSerializer.Deserialize(global::Umbrella.Web.Serialization.Json.JsonReader reader, char firstChar, out char? overChar) {
			return this.Deserialize(reader, firstChar, out overChar);
		}
		
		public ulong? Deserialize(global::Umbrella.Web.Serialization.Json.JsonReader reader, char firstChar, out char? overChar) {
			return global::Umbrella.Web.Serialization.Json.JsonReaderExtension.ReadNullableUnsignedLong(reader, firstChar, out overChar);
		}
		
		void global::Umbrella.Web.Serialization.Json.IStaticSerializer.Serialize(global::Umbrella.Web.Serialization.Json.JsonWriter writer, object value) {
			this.Serialize(writer, ((ulong?)(value)));
		}
		
		public void Serialize(global::Umbrella.Web.Serialization.Json.JsonWriter writer, ulong? value) {
			if ((value != null)) {
				writer.Write(((ulong)(value.Value)));
			}
			else {
				writer.WriteNullValue();
			}
		}
	}
	
	/// <summary>
	/// Serializer implementation for the System.Nullable`1[System.UInt32] Portable Class Library type.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
	internal sealed class NullableOfSystem_UInt32_StaticSerializer : global::Umbrella.Web.Serialization.Json.IStaticSerializer<uint?>, global::Umbrella.Web.Serialization.Json.IStaticSerializer {
		
		// Singleton pattern.
		private static global::Umbrella.Web.Serialization.Json.IStaticSerializer<uint?> _instance;
		
		public static global::Umbrella.Web.Serialization.Json.IStaticSerializer<uint?> Instance {
			get {
				return _instance ?? (_instance = new NullableOfSystem_UInt32_StaticSerializer());
			}
		}
		
		private NullableOfSystem_UInt32_StaticSerializer() {
		}
		
		object global::Umbrella.Web.Serialization.Json.IStaticSerializer.Deserialize(global::Umbrella.Web.Serialization.Json.JsonReader reader, char firstChar, out char? overChar) {
			return this.Deserialize(reader, firstChar, out overChar);
		}
		
		public uint? Deserialize(global::Umbrella.Web.Serialization.Json.JsonReader reader, char firstChar, out char? overChar) {
			return global::Umbrella.Web.Serialization.Json.JsonReaderExtension.ReadNullableUnsignedInteger(reader, firstChar, out overChar);
		}
		
		void global::Umbrella.Web.Serialization.Json.IStaticSerializer.Serialize(global::Umbrella.Web.Serialization.Json.JsonWriter writer, object value) {
			this.Serialize(writer, ((uint?)(value)));
		}
		
		public void Serialize(global::Umbrella.Web.Serialization.Json.JsonWriter writer, uint? value) {
			if ((value != null)) {
				writer.Write(((uint)(value.Value)));
			}
			else {
				writer.WriteNullValue();
			}
		}
	}
	
	/// <summary>
	/// Serializer implementation for the System.Nullable`1[System.UInt16] Portable Class Library type.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
	internal sealed class NullableOfSystem_UInt16_StaticSerializer : global::Umbrella.Web.Serialization.Json.IStaticSerializer<ushort?>, global::Umbrella.Web.Serialization.Json.IStaticSerializer {
		
		// Singleton pattern.
		private static global::Umbrella.Web.Serialization.Json.IStaticSerializer<ushort?> _instance;
		
		public static global::Umbrella.Web.Serialization.Json.IStaticSerializer<ushort?> Instance {
			get {
				return _instance ?? (_instance = new NullableOfSystem_UInt16_StaticSerializer());
			}
		}
		
		private NullableOfSystem_UInt16_StaticSerializer() {
		}
		
		object global::Umbrella.Web.Serialization.Json.IStaticSerializer.Deserialize(global::Umbrella.Web.Serialization.Json.JsonReader reader, char firstChar, out char? overChar) {
			return this.Deserialize(reader, firstChar, out overChar);
		}
		
		public ushort? Deserialize(global::Umbrella.Web.Serialization.Json.JsonReader reader, char firstChar, out char? overChar) {
			return global::Umbrella.Web.Serialization.Json.JsonReaderExtension.ReadNullableUnsignedShort(reader, firstChar, out overChar);
		}
		
		void global::Umbrella.Web.Serialization.Json.IStaticSerializer.Serialize(global::Umbrella.Web.Serialization.Json.JsonWriter writer, object value) {
			this.Serialize(writer, ((ushort?)(value)));
		}
		
		public void Serialize(global::Umbrella.Web.Serialization.Json.JsonWriter writer, ushort? value) {
			if ((value != null)) {
				writer.Write(((int)(value.Value)));
			}
			else {
				writer.WriteNullValue();
			}
		}
	}
}
