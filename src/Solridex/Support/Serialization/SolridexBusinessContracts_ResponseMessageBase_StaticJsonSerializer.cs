using System;
using System.Collections.Generic;
using Umbrella.Web.Serialization;
using Umbrella.Web.Serialization.Json;
using velneNex.Umbrella.Extensions;

// Generated: Do not modify!

namespace Solridex.Support.Serialization {
	/// <summary>
	/// Represents a Umbrella static serializer for <see cref="Solridex.Business.Contracts.ResponseMessageBase"/>.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
	public sealed class SolridexBusinessContracts_ResponseMessageBase_StaticJsonSerializer : StaticJsonSerializerBase<Solridex.Business.Contracts.ResponseMessageBase> {
		/// <summary>
		/// Initializes a new instance of the <see cref="SolridexBusinessContracts_ResponseMessageBase_StaticJsonSerializer"/> class.
		/// </summary>
		public SolridexBusinessContracts_ResponseMessageBase_StaticJsonSerializer() : base(false) {}
		
		/// <summary>
		/// Gets the serializer instance.
		/// </summary>
		public new static IStaticSerializer<Solridex.Business.Contracts.ResponseMessageBase> Instance {
			get { return _instance ?? (_instance = new SolridexBusinessContracts_ResponseMessageBase_StaticJsonSerializer()); }
		}

		/// <summary>
		/// Deserializes a specific property.
		/// </summary>
		/// <param name="entity">The instance being deserialized.</param>
		/// <param name="propertyName">The name of a value that needs to be deserialized.</param>
		/// <param name="reader">The current reader.</param>
		/// <param name="overChar">Returns the last character read when it does not represent the end of the entity.</param>
		protected override void ReadProperty(Solridex.Business.Contracts.ResponseMessageBase entity, string propertyName, JsonReader reader, out Char? overChar) {
			switch (_propertyMap.GetValueOrDefault(propertyName, -1)) {
				default: reader.SkipItem(out overChar); break;
			}
		}

		/// <summary>
		/// Serializes an entity instance.
		/// </summary>
		/// <param name="writer">A <see cref="T:Umbrella.Web.Serialization.Json.JsonWriter"/> that is used to write serialized data to a character array.</param>
		/// <param name="entity">The entity instance to serialize.</param>
		protected override void SerializeCore(JsonWriter writer, Solridex.Business.Contracts.ResponseMessageBase entity) {
			if (entity == null) {
				writer.WriteNullValue();
				return;
			}
			
			using (var jsonObject = writer.OpenObject()) {
			}
		}

		private static IStaticSerializer<Solridex.Business.Contracts.ResponseMessageBase> _instance;
		private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(0, StringComparer.OrdinalIgnoreCase) {
		};
	}
}
