#pragma warning disable 1591


namespace Solridex.Support.Serialization
{
	using System;
	using System.CodeDom.Compiler;
	using System.Globalization;
	using Umbrella.Web.Serialization.Json;
	
	
	[GeneratedCode("Umbrella", "2.1.0.8493")]
	sealed class NullableOfSystem_TimeSpan_StaticSerializer : IStaticSerializer<Nullable<TimeSpan>>
	{
		static IStaticSerializer<Nullable<TimeSpan>> _instance;
		
		public static IStaticSerializer<Nullable<TimeSpan>> Instance
		{
			get { return _instance ?? (_instance = new NullableOfSystem_TimeSpan_StaticSerializer()); }
		}

		NullableOfSystem_TimeSpan_StaticSerializer() {}


		object IStaticSerializer.Deserialize(JsonReader reader, char firstChar, out char? overChar)
		{
			return this.Deserialize(reader, firstChar, out overChar);
		}


		public Nullable<TimeSpan> Deserialize(JsonReader reader, char firstChar, out char? overChar)
		{
			Nullable<TimeSpan> returnValue = null;
			string s = reader.ReadString(firstChar, out overChar);
			if (!string.IsNullOrWhiteSpace(s))
			{
				returnValue = TimeSpan.Parse(s, CultureInfo.InvariantCulture);
			}
			return returnValue;
		}
		
		void IStaticSerializer.Serialize(JsonWriter writer, object value)
		{
			this.Serialize(writer, (Nullable<TimeSpan>)value);
		}

		public void Serialize(JsonWriter writer, Nullable<TimeSpan> value)
		{
			var nullableValue = value;
			if (nullableValue.HasValue)
			{
				writer.WriteStringValue(nullableValue.Value.ToString());
			}
			else
			{
				writer.WriteNullValue();
			}
		}
	}
}
