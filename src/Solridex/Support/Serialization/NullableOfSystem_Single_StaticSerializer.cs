#pragma warning disable 1591


namespace Solridex.Support.Serialization
{
	using System;
	using System.CodeDom.Compiler;
	using Umbrella.Web.Serialization.Json;
	
	
	[GeneratedCode("Umbrella", "2.1.0.8493")]
	sealed class NullableOfSystem_Single_StaticSerializer : IStaticSerializer<Nullable<float>>
	{
		static IStaticSerializer<Nullable<float>> _instance;
		
		public static IStaticSerializer<Nullable<float>> Instance
		{
			get { return _instance ?? (_instance = new NullableOfSystem_Single_StaticSerializer()); }
		}

		NullableOfSystem_Single_StaticSerializer() {}


		object IStaticSerializer.Deserialize(JsonReader reader, char firstChar, out char? overChar)
		{
			return this.Deserialize(reader, firstChar, out overChar);
		}


		public Nullable<float> Deserialize(JsonReader reader, char firstChar, out char? overChar)
		{
			return reader.ReadNullableFloat(firstChar, out overChar);
		}
		
		void IStaticSerializer.Serialize(JsonWriter writer, object value)
		{
			this.Serialize(writer, (Nullable<float>)value);
		}

		public void Serialize(JsonWriter writer, Nullable<float> value)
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
