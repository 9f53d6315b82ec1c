#pragma warning disable 1591


namespace Solridex.Support.Serialization
{
	using System;
	using System.CodeDom.Compiler;
	using Umbrella.Web.Serialization.Json;
	
	
	[GeneratedCode("Umbrella", "2.1.0.8493")]
	sealed class NullableOfSystem_Boolean_StaticSerializer : IStaticSerializer<Nullable<bool>>
	{
		static IStaticSerializer<Nullable<bool>> _instance;
		
		public static IStaticSerializer<Nullable<bool>> Instance
		{
			get { return _instance ?? (_instance = new NullableOfSystem_Boolean_StaticSerializer()); }
		}

		NullableOfSystem_Boolean_StaticSerializer() {}


		object IStaticSerializer.Deserialize(JsonReader reader, char firstChar, out char? overChar)
		{
			return this.Deserialize(reader, firstChar, out overChar);
		}


		public Nullable<bool> Deserialize(JsonReader reader, char firstChar, out char? overChar)
		{
			return reader.ReadNullableBoolean(firstChar, out overChar);
		}
		
		void IStaticSerializer.Serialize(JsonWriter writer, object value)
		{
			this.Serialize(writer, (Nullable<bool>)value);
		}

		public void Serialize(JsonWriter writer, Nullable<bool> value)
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
