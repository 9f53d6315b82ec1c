#pragma warning disable 1591


namespace Solridex.Support.Serialization
{
	using System;
	using System.CodeDom.Compiler;
	using Umbrella.Web.Serialization.Json;
	
	
	[GeneratedCode("Umbrella", "2.1.0.8493")]
	sealed class NullableOfSystem_Double_StaticSerializer : IStaticSerializer<Nullable<double>>
	{
		static IStaticSerializer<Nullable<double>> _instance;
		
		public static IStaticSerializer<Nullable<double>> Instance
		{
			get { return _instance ?? (_instance = new NullableOfSystem_Double_StaticSerializer()); }
		}

		NullableOfSystem_Double_StaticSerializer() {}


		object IStaticSerializer.Deserialize(JsonReader reader, char firstChar, out char? overChar)
		{
			return this.Deserialize(reader, firstChar, out overChar);
		}


		public Nullable<double> Deserialize(JsonReader reader, char firstChar, out char? overChar)
		{
			return reader.ReadNullableDouble(firstChar, out overChar);
		}
		
		void IStaticSerializer.Serialize(JsonWriter writer, object value)
		{
			this.Serialize(writer, (Nullable<double>)value);
		}

		public void Serialize(JsonWriter writer, Nullable<double> value)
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
