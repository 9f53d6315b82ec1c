#pragma warning disable 1591


namespace Solridex.Support.Serialization
{
	using System;
	using System.CodeDom.Compiler;
	using System.Globalization;
	using Umbrella.Web.Serialization.Json;
	
	
	[GeneratedCode("Umbrella", "2.1.0.8493")]
	sealed class NullableOfSystem_DateTimeOffset_StaticSerializer : IStaticSerializer<Nullable<DateTimeOffset>>
	{
		static IStaticSerializer<Nullable<DateTimeOffset>> _instance;
		
		public static IStaticSerializer<Nullable<DateTimeOffset>> Instance
		{
			get { return _instance ?? (_instance = new NullableOfSystem_DateTimeOffset_StaticSerializer()); }
		}

		NullableOfSystem_DateTimeOffset_StaticSerializer() {}


		object IStaticSerializer.Deserialize(JsonReader reader, char firstChar, out char? overChar)
		{
			return this.Deserialize(reader, firstChar, out overChar);
		}


		public Nullable<DateTimeOffset> Deserialize(JsonReader reader, char firstChar, out char? overChar)
		{
			Nullable<DateTimeOffset> returnValue = null;
			string s = reader.ReadString(firstChar, out overChar);
			if (!string.IsNullOrWhiteSpace(s))
			{
				returnValue = DateTimeOffset.Parse(s, CultureInfo.InvariantCulture);
			}
			return returnValue;
		}
		
		void IStaticSerializer.Serialize(JsonWriter writer, object value)
		{
			this.Serialize(writer, (Nullable<DateTimeOffset>)value);
		}

		public void Serialize(JsonWriter writer, Nullable<DateTimeOffset> value)
		{
			var nullableValue = value;
			if (nullableValue.HasValue)
			{
				writer.WriteStringValue(nullableValue.Value.ToString("o", CultureInfo.InvariantCulture));
			}
			else
			{
				writer.WriteNullValue();
			}
		}
	}
}
