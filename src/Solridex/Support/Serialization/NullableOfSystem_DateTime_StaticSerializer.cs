#pragma warning disable 1591


namespace Solridex.Support.Serialization
{
	using System;
	using System.CodeDom.Compiler;
	using System.Globalization;
	using Umbrella.Web.Serialization.Json;
	
	
	[GeneratedCode("Umbrella", "2.1.0.8493")]
	sealed class NullableOfSystem_DateTime_StaticSerializer : IStaticSerializer<Nullable<DateTime>>
	{
		static IStaticSerializer<Nullable<DateTime>> _instance;
		
		public static IStaticSerializer<Nullable<DateTime>> Instance
		{
			get { return _instance ?? (_instance = new NullableOfSystem_DateTime_StaticSerializer()); }
		}

		NullableOfSystem_DateTime_StaticSerializer() {}


		object IStaticSerializer.Deserialize(JsonReader reader, char firstChar, out char? overChar)
		{
			return this.Deserialize(reader, firstChar, out overChar);
		}


		public Nullable<DateTime> Deserialize(JsonReader reader, char firstChar, out char? overChar)
		{
			Nullable<DateTime> returnValue = null;
			string s = reader.ReadString(firstChar, out overChar);
			if (!string.IsNullOrWhiteSpace(s))
			{
				returnValue = DateTime.Parse(s, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
			}
			return returnValue;
		}
		
		void IStaticSerializer.Serialize(JsonWriter writer, object value)
		{
			this.Serialize(writer, (Nullable<DateTime>)value);
		}

		public void Serialize(JsonWriter writer, Nullable<DateTime> value)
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
