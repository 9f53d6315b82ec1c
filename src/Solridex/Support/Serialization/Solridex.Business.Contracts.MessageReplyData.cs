using System;
using System.Globalization;
using System.Collections.Generic;
using velneNex.Umbrella.Extensions;
using Umbrella.Web.Serialization.Json;

namespace Solridex.Support.Serialization
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
	public sealed class SolridexBusinessContracts_MessageReplyData_StaticJsonSerializer : StaticJsonSerializerBase<Solridex.Business.Contracts.MessageReplyData>
	{
		public SolridexBusinessContracts_MessageReplyData_StaticJsonSerializer() : base(false)
		{
		}

		private static IStaticSerializer<Solridex.Business.Contracts.MessageReplyData> _instance = null;
		private static readonly Dictionary<string, Int32> _propertyMap = new Dictionary<string, Int32>(8, StringComparer.OrdinalIgnoreCase) {
			{"ID", 0},
			{"BODY", 1},
			{"CREATEDATE", 2},
			{"FROM", 3},
			{"NUMREPLIES", 4},
			{"ISREPLY", 5},
			{"PARENTID", 6},
			{"ISOFFENSIVE", 7}
		};
		public static IStaticSerializer<Solridex.Business.Contracts.MessageReplyData> Instance
		{
			get
			{
				return _instance ?? (_instance = new SolridexBusinessContracts_MessageReplyData_StaticJsonSerializer());
			}
		}
		protected override void ReadProperty( Solridex.Business.Contracts.MessageReplyData entity, string propertyName, JsonReader reader, out Char? overChar)
		{
			Int32 index0;
			index0 = _propertyMap.GetValueOrDefault(propertyName, -1); switch (index0)
			{
				case 0: ReadIdValue( entity, reader, out overChar); return;
				case 1: ReadBodyValue( entity, reader, out overChar); return;
				case 2: ReadCreateDateValue( entity, reader, out overChar); return;
				case 3: ReadFromValue( entity, reader, out overChar); return;
				case 4: ReadNumRepliesValue( entity, reader, out overChar); return;
				case 5: ReadIsReplyValue( entity, reader, out overChar); return;
				case 6: ReadParentIdValue( entity, reader, out overChar); return;
				case 7: ReadIsOffensiveValue( entity, reader, out overChar); return;
				default: reader.SkipItem(out overChar); return;
			}
		}

		private void ReadIdValue(Solridex.Business.Contracts.MessageReplyData entity, JsonReader reader, out Char? overChar)
		{
			entity.Id = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadBodyValue(Solridex.Business.Contracts.MessageReplyData entity, JsonReader reader, out Char? overChar)
		{
			entity.Body = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadCreateDateValue(Solridex.Business.Contracts.MessageReplyData entity, JsonReader reader, out Char? overChar)
		{
			var value = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
			if (!String.IsNullOrWhiteSpace(value))
			{
				entity.CreateDate = DateTimeOffset.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.None);
			}
		}

		private void ReadFromValue(Solridex.Business.Contracts.MessageReplyData entity, JsonReader reader, out Char? overChar)
		{
			entity.From = SolridexBusinessContracts_FromData_StaticJsonSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadNumRepliesValue(Solridex.Business.Contracts.MessageReplyData entity, JsonReader reader, out Char? overChar)
		{
			entity.NumReplies = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadIsReplyValue(Solridex.Business.Contracts.MessageReplyData entity, JsonReader reader, out Char? overChar)
		{
			entity.IsReply = reader.ReadBoolean(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadParentIdValue(Solridex.Business.Contracts.MessageReplyData entity, JsonReader reader, out Char? overChar)
		{
			entity.ParentId = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadIsOffensiveValue(Solridex.Business.Contracts.MessageReplyData entity, JsonReader reader, out Char? overChar)
		{
			entity.IsOffensive = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		protected override void SerializeCore(JsonWriter writer, Solridex.Business.Contracts.MessageReplyData entity)
		{
			if (entity == null)
			{
				writer.WriteNullValue();
				return;
			}
			using (var objectWriter = writer.OpenObject())
			{
				objectWriter.WritePropertyName("id");
				writer.Write(entity.Id);
				var Body = entity.Body;
				if (Body != null)
				{
					objectWriter.WritePropertyName("body");
					writer.WriteStringValue(Body);
				}
				var CreateDate = entity.CreateDate;
				if (CreateDate.HasValue)
				{
					var CreateDateDateTimeOffsetAsString = CreateDate.Value.ToString(CultureInfo.InvariantCulture);
					if (CreateDateDateTimeOffsetAsString != null)
					{
						objectWriter.WritePropertyName("createDate");
						writer.WriteStringValue(CreateDateDateTimeOffsetAsString);
					}
				}
				var From = entity.From;
				if (From != null)
				{
					objectWriter.WritePropertyName("from");
					SolridexBusinessContracts_FromData_StaticJsonSerializer.Instance.Serialize(writer, From);
				}
				objectWriter.WritePropertyName("numReplies");
				writer.Write(entity.NumReplies);
				objectWriter.WritePropertyName("isReply");
				writer.Write(entity.IsReply);
				objectWriter.WritePropertyName("parentId");
				writer.Write(entity.ParentId);
				objectWriter.WritePropertyName("isOffensive");
				writer.Write(entity.IsOffensive);
			}
		}
	}
}
