/*
 * Supplies the complex-type hooks of ObjectSerializerBase with Json.NET. Any value counts as
 * serializable, and objects become JSON text. The stream forms are routed through that same text
 * by the base class's AsStream and AsString helpers.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;

namespace Solridex.Presentation.Tombstonning
{
	public sealed class JsonReflectionObjectSerializer : ObjectSerializerBase
	{
		public override bool IsSerializableCore(object value)
		{
			 return true;
		}

		protected override string ToStringCore(object value)
		{
			return JsonConvert.SerializeObject(value);
		}

		protected override Stream ToStreamCore(object value)
		{
			return AsStream(ToStringCore(value));
		}

		protected override object FromStringCore(string value, Type targetType)
		{
			return JsonConvert.DeserializeObject(value, targetType);
		}

		protected override object FromStreamCore(Stream stream, Type targetType)
		{
			return FromStringCore(AsString(stream), targetType);
		}
	}
}
