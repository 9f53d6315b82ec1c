using System;
using System.Collections.Generic;
using velneNex.Umbrella.Extensions;
using Umbrella.Web.Serialization.Json;

namespace Solridex.Support.Serialization
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
	public sealed class SolridexBusinessContracts_UploadImageOperationResultData_StaticJsonSerializer : StaticJsonSerializerBase<Solridex.Business.Contracts.UploadImageOperationResultData>
	{
		public SolridexBusinessContracts_UploadImageOperationResultData_StaticJsonSerializer() : base(false)
		{
		}

		private static IStaticSerializer<Solridex.Business.Contracts.UploadImageOperationResultData> _instance = null;
		private static readonly Dictionary<string, Int32> _propertyMap = new Dictionary<string, Int32>(10, StringComparer.OrdinalIgnoreCase) {
			{"COUNT", 0},
			{"URLS", 1},
			{"WIDTHS", 2},
			{"HEIGHTS", 3},
			{"MESSAGE", 4},
			{"CODE", 5},
			{"ERROR_TYPE", 6},
			{"ERROR_CODE", 7},
			{"ERROR", 8},
			{"RESULT", 9}
		};
		public static IStaticSerializer<Solridex.Business.Contracts.UploadImageOperationResultData> Instance
		{
			get
			{
				return _instance ?? (_instance = new SolridexBusinessContracts_UploadImageOperationResultData_StaticJsonSerializer());
			}
		}
		protected override void ReadProperty( Solridex.Business.Contracts.UploadImageOperationResultData entity, string propertyName, JsonReader reader, out Char? overChar)
		{
			Int32 index0;
			index0 = _propertyMap.GetValueOrDefault(propertyName, -1); switch (index0)
			{
				case 0: ReadCountValue( entity, reader, out overChar); return;
				case 1: ReadUrlsValue( entity, reader, out overChar); return;
				case 2: ReadWidthsValue( entity, reader, out overChar); return;
				case 3: ReadHeightsValue( entity, reader, out overChar); return;
				case 4: ReadResponseMessageValue( entity, reader, out overChar); return;
				case 5: ReadCodeValue( entity, reader, out overChar); return;
				case 6: ReadErrorTypeValue( entity, reader, out overChar); return;
				case 7: ReadErrorCodeValue( entity, reader, out overChar); return;
				case 8: ReadErrorValue( entity, reader, out overChar); return;
				case 9: ReadResultValue( entity, reader, out overChar); return;
				default: reader.SkipItem(out overChar); return;
			}
		}

		private void ReadCountValue(Solridex.Business.Contracts.UploadImageOperationResultData entity, JsonReader reader, out Char? overChar)
		{
			entity.Count = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadUrlsValue(Solridex.Business.Contracts.UploadImageOperationResultData entity, JsonReader reader, out Char? overChar)
		{
			var collectionType = reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar);
			if ( collectionType == JsonReaderExtension.CollectionType.SingleItem)
			{
				var items1 = new List<String>();
				String item;
				item = reader.ReadString(overChar.Value, out overChar);
				items1.Add(item);
				entity.Urls = items1.ToArray();
			}
			else if ( collectionType == JsonReaderExtension.CollectionType.Collection)
			{
				var items2 = new List<String>();
				String item;
				while (reader.MoveToNextCollectionItem(ref overChar))
				{
					item = reader.ReadString(overChar ?? reader.ReadNonWhiteSpaceChar(), out overChar);
					items2.Add(item);
				}
				entity.Urls = items2.ToArray();
			}
		}

		private void ReadWidthsValue(Solridex.Business.Contracts.UploadImageOperationResultData entity, JsonReader reader, out Char? overChar)
		{
			var collectionType = reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar);
			if ( collectionType == JsonReaderExtension.CollectionType.SingleItem)
			{
				var items1 = new List<Int32>();
				Int32 item;
				item = reader.ReadInteger(overChar.Value, out overChar);
				items1.Add(item);
				entity.Widths = items1.ToArray();
			}
			else if ( collectionType == JsonReaderExtension.CollectionType.Collection)
			{
				var items2 = new List<Int32>();
				Int32 item;
				while (reader.MoveToNextCollectionItem(ref overChar))
				{
					item = reader.ReadInteger(overChar ?? reader.ReadNonWhiteSpaceChar(), out overChar);
					items2.Add(item);
				}
				entity.Widths = items2.ToArray();
			}
		}

		private void ReadHeightsValue(Solridex.Business.Contracts.UploadImageOperationResultData entity, JsonReader reader, out Char? overChar)
		{
			var collectionType = reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar);
			if ( collectionType == JsonReaderExtension.CollectionType.SingleItem)
			{
				var items1 = new List<Int32>();
				Int32 item;
				item = reader.ReadInteger(overChar.Value, out overChar);
				items1.Add(item);
				entity.Heights = items1.ToArray();
			}
			else if ( collectionType == JsonReaderExtension.CollectionType.Collection)
			{
				var items2 = new List<Int32>();
				Int32 item;
				while (reader.MoveToNextCollectionItem(ref overChar))
				{
					item = reader.ReadInteger(overChar ?? reader.ReadNonWhiteSpaceChar(), out overChar);
					items2.Add(item);
				}
				entity.Heights = items2.ToArray();
			}
		}

		private void ReadResponseMessageValue(Solridex.Business.Contracts.UploadImageOperationResultData entity, JsonReader reader, out Char? overChar)
		{
			entity.ResponseMessage = SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadCodeValue(Solridex.Business.Contracts.UploadImageOperationResultData entity, JsonReader reader, out Char? overChar)
		{
			entity.Code = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadErrorTypeValue(Solridex.Business.Contracts.UploadImageOperationResultData entity, JsonReader reader, out Char? overChar)
		{
			entity.ErrorType = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadErrorCodeValue(Solridex.Business.Contracts.UploadImageOperationResultData entity, JsonReader reader, out Char? overChar)
		{
			entity.ErrorCode = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadErrorValue(Solridex.Business.Contracts.UploadImageOperationResultData entity, JsonReader reader, out Char? overChar)
		{
			entity.Error = SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadResultValue(Solridex.Business.Contracts.UploadImageOperationResultData entity, JsonReader reader, out Char? overChar)
		{
			entity.Result = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		protected override void SerializeCore(JsonWriter writer, Solridex.Business.Contracts.UploadImageOperationResultData entity)
		{
			if (entity == null)
			{
				writer.WriteNullValue();
				return;
			}
			using (var objectWriter = writer.OpenObject())
			{
				objectWriter.WritePropertyName("Count");
				writer.Write(entity.Count);
				var Urls = entity.Urls;
				if (Urls != null)
				{
					objectWriter.WritePropertyName("Urls");
					writer.Write('[');
					{
						var e = Urls.GetEnumerator();
						if (e.MoveNext())
						{
							writer.WriteStringValue((String)e.Current);
							while (e.MoveNext())
							{
								writer.Write(',');
								writer.WriteStringValue((String)e.Current);
							}
						}
					}
					writer.Write(']');
				}
				var Widths = entity.Widths;
				if (Widths != null)
				{
					objectWriter.WritePropertyName("Widths");
					writer.Write('[');
					{
						var e = Widths.GetEnumerator();
						if (e.MoveNext())
						{
							writer.Write((Int32)e.Current);
							while (e.MoveNext())
							{
								writer.Write(',');
								writer.Write((Int32)e.Current);
							}
						}
					}
					writer.Write(']');
				}
				var Heights = entity.Heights;
				if (Heights != null)
				{
					objectWriter.WritePropertyName("Heights");
					writer.Write('[');
					{
						var e = Heights.GetEnumerator();
						if (e.MoveNext())
						{
							writer.Write((Int32)e.Current);
							while (e.MoveNext())
							{
								writer.Write(',');
								writer.Write((Int32)e.Current);
							}
						}
					}
					writer.Write(']');
				}
				var ResponseMessage = entity.ResponseMessage;
				if (ResponseMessage != null)
				{
					objectWriter.WritePropertyName("message");
					SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Serialize(writer, ResponseMessage);
				}
				var Code = entity.Code;
				if (Code.HasValue)
				{
					objectWriter.WritePropertyName("code");
					writer.Write(Code.Value);
				}
				var ErrorType = entity.ErrorType;
				if (ErrorType != null)
				{
					objectWriter.WritePropertyName("error_type");
					writer.WriteStringValue(ErrorType);
				}
				var ErrorCode = entity.ErrorCode;
				if (ErrorCode.HasValue)
				{
					objectWriter.WritePropertyName("error_code");
					writer.Write(ErrorCode.Value);
				}
				var Error = entity.Error;
				if (Error != null)
				{
					objectWriter.WritePropertyName("error");
					SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Serialize(writer, Error);
				}
				var Result = entity.Result;
				if (Result != null)
				{
					objectWriter.WritePropertyName("result");
					writer.WriteStringValue(Result);
				}
			}
		}
	}
}
