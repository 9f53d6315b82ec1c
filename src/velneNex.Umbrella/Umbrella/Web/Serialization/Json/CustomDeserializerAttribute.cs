using System;

namespace Umbrella.Web.Serialization.Json
{
	/// <summary>
	/// Names the <see cref="ICustomTypeSerializer{T}"/> that reads and writes a class or a
	/// property in place of its generated serializer.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
	public sealed class CustomDeserializerAttribute : Attribute
	{
		public CustomDeserializerAttribute(Type serializerType)
		{
			SerializerType = serializerType;
		}

		public Type SerializerType { get; private set; }
	}
}
