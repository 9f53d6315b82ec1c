#pragma warning disable 1591


namespace Solridex.Support.Serialization
{
	using System;
	using System.CodeDom.Compiler;
	using Umbrella.Web.Serialization.Json;
	
	
	[GeneratedCode("Umbrella", "2.1.0.8493")]
	sealed class NullableOfSystem_Decimal_StaticSerializer : IStaticSerializer<Nullable<decimal>>
	{
		static IStaticSerializer<Nullable<decimal>> _instance;
		
		public static IStaticSerializer<Nullable<decimal>> Instance
		{
			get { return _instance ?? (_instance = new NullableOfSystem_Decimal_StaticSerializer()); }
		}

		NullableOfSystem_Decimal_StaticSerializer() {}


		object IStaticSerializer.Deserialize(JsonReader reader, char firstChar, out char? overChar)
		{
			return this.Deserialize(reader, firstChar, out overChar);
		}


		public Nullable<decimal> Deserialize(JsonReader reader, char firstChar, out char? overChar)
		{
			return reader.ReadNullableDecimal(firstChar, out overChar);
		}
		
		void IStaticSerializer.Serialize(JsonWriter writer, object value)
		{
			this.Serialize(writer, (Nullable<decimal>)value);
		}

		public void Serialize(JsonWriter writer, Nullable<decimal> value)
		{
			var nullableValue = value;
			if (nullableValue.HasValue)
			{
				writer.Write(nullableValue.Value);
			}
			else
			{
				writer.WriteNullValue();
			}
		}
	}
}
