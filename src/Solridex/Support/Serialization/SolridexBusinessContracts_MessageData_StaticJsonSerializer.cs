using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Globalization;
using velneNex.Umbrella.Extensions;
using Umbrella.Web.Serialization.Json;
using Solridex.Business.Contracts;

namespace Solridex.Support.Serialization
{
	[GeneratedCode("Umbrella", "2.1.0.8493")]
	public sealed class SolridexBusinessContracts_MessageData_StaticJsonSerializer : StaticJsonSerializerBase<global::Solridex.Business.Contracts.MessageData>
	{
		private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(18, StringComparer.OrdinalIgnoreCase)
		{
		{ "ID", 0 },  { "BODY", 1 },  { "CREATEDATE", 2 },  { "FROM", 3 },  { "TO", 4 },  { "NUMREPLIES", 5 },  { "ISREPLY", 6 },  { "PARENTID", 7 },  { "BROADCAST", 8 },  { "LATESTREPLIES", 9 },  { "UNREAD", 10 },  { "URL", 11 },  { "MESSAGE", 12 },  { "CODE", 13 },  { "ERROR_TYPE", 14 },  { "ERROR_CODE", 15 },  { "ERROR", 16 },  { "RESULT", 17 }};
		
		private static IStaticSerializer<global::Solridex.Business.Contracts.MessageData> _instance = null;
		public SolridexBusinessContracts_MessageData_StaticJsonSerializer() : base(false)
		{
		}
		
		public static IStaticSerializer<global::Solridex.Business.Contracts.MessageData> Instance
		{
			get { return _instance ?? (_instance = new SolridexBusinessContracts_MessageData_StaticJsonSerializer()); }
		}
        
		protected override void ReadProperty(global::Solridex.Business.Contracts.MessageData entity, string propertyName, JsonReader reader, out char? overChar)
		{
			switch (_propertyMap.GetValueOrDefault(propertyName, -1))
			{
			    case 0:
			        ReadIdValue(entity, reader, out overChar);
			        break;
			    case 1:
			        ReadBodyValue(entity, reader, out overChar);
			        break;
			    case 2:
			        ReadCreateDateValue(entity, reader, out overChar);
			        break;
			    case 3:
			        ReadFromValue(entity, reader, out overChar);
			        break;
			    case 4:
			        ReadToValue(entity, reader, out overChar);
			        break;
			    case 5:
			        ReadNumRepliesValue(entity, reader, out overChar);
			        break;
			    case 6:
			        ReadIsReplyValue(entity, reader, out overChar);
			        break;
			    case 7:
			        ReadParentIdValue(entity, reader, out overChar);
			        break;
			    case 8:
			        ReadBroadcastValue(entity, reader, out overChar);
			        break;
			    case 9:
			        ReadLatestRepliesValue(entity, reader, out overChar);
			        break;
			    case 10:
			        ReadUnreadValue(entity, reader, out overChar);
			        break;
			    case 11:
			        ReadUrlValue(entity, reader, out overChar);
			        break;
			    case 12:
			        ReadResponseMessageValue(entity, reader, out overChar);
			        break;
			    case 13:
			        ReadCodeValue(entity, reader, out overChar);
			        break;
			    case 14:
			        ReadErrorTypeValue(entity, reader, out overChar);
			        break;
			    case 15:
			        ReadErrorCodeValue(entity, reader, out overChar);
			        break;
			    case 16:
			        ReadErrorValue(entity, reader, out overChar);
			        break;
			    case 17:
			        ReadResultValue(entity, reader, out overChar);
			        break;
			    default:
			        reader.SkipItem(out overChar);
			        break;
			}
		}
		
		#region ReadProperty Methods
		private void ReadIdValue(global::Solridex.Business.Contracts.MessageData entity, JsonReader reader, out char? overChar)
		{
			entity.Id = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		private void ReadBodyValue(global::Solridex.Business.Contracts.MessageData entity, JsonReader reader, out char? overChar)
		{
			entity.Body = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		private void ReadCreateDateValue(global::Solridex.Business.Contracts.MessageData entity, JsonReader reader, out char? overChar)
		{
			string propertyValue = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
			if (!String.IsNullOrWhiteSpace(propertyValue))
			{
			    entity.CreateDate = DateTimeOffset.Parse(propertyValue, CultureInfo.InvariantCulture);
			}
		}
		
		private void ReadFromValue(global::Solridex.Business.Contracts.MessageData entity, JsonReader reader, out char? overChar)
		{
			entity.From = SolridexBusinessContracts_FromData_StaticJsonSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		private void ReadToValue(global::Solridex.Business.Contracts.MessageData entity, JsonReader reader, out char? overChar)
		{
			entity.To = SolridexBusinessContracts_FromData_StaticJsonSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		private void ReadNumRepliesValue(global::Solridex.Business.Contracts.MessageData entity, JsonReader reader, out char? overChar)
		{
			entity.NumReplies = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		private void ReadIsReplyValue(global::Solridex.Business.Contracts.MessageData entity, JsonReader reader, out char? overChar)
		{
			entity.IsReply = reader.ReadBoolean(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		private void ReadParentIdValue(global::Solridex.Business.Contracts.MessageData entity, JsonReader reader, out char? overChar)
		{
			entity.ParentId = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		private void ReadBroadcastValue(global::Solridex.Business.Contracts.MessageData entity, JsonReader reader, out char? overChar)
		{
			entity.Broadcast = reader.ReadBoolean(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		private void ReadLatestRepliesValue(global::Solridex.Business.Contracts.MessageData entity, JsonReader reader, out char? overChar)
		{
			var collectionType = reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar);
			if (collectionType == JsonReaderExtension.CollectionType.Empty)
			{
			    // no op
			}
			else if (collectionType == JsonReaderExtension.CollectionType.SingleItem)
			{
			    var items = new List<global::Solridex.Business.Contracts.MessageReplyData>();
			    global::Solridex.Business.Contracts.MessageReplyData item = null;
			    item = SolridexBusinessContracts_MessageReplyData_StaticJsonSerializer.Instance.Deserialize(reader, overChar.Value, out overChar);
			    items.Add(item);
			    entity.LatestReplies = items.ToArray();
			}
			else
			{
			    var items = new List<global::Solridex.Business.Contracts.MessageReplyData>();
			    global::Solridex.Business.Contracts.MessageReplyData item = null;
			    while (reader.MoveToNextCollectionItem(ref overChar))
			    {
			        item = SolridexBusinessContracts_MessageReplyData_StaticJsonSerializer.Instance.Deserialize(reader, overChar ?? reader.ReadNonWhiteSpaceChar(), out overChar);
			        items.Add(item);
			    }
			    entity.LatestReplies = items.ToArray();
			}
		}
		
		private void ReadUnreadValue(global::Solridex.Business.Contracts.MessageData entity, JsonReader reader, out char? overChar)
		{
			entity.Unread = reader.ReadBoolean(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		private void ReadUrlValue(global::Solridex.Business.Contracts.MessageData entity, JsonReader reader, out char? overChar)
		{
			entity.Url = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		private void ReadResponseMessageValue(global::Solridex.Business.Contracts.MessageData entity, JsonReader reader, out char? overChar)
		{
			entity.ResponseMessage = SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		private void ReadCodeValue(global::Solridex.Business.Contracts.MessageData entity, JsonReader reader, out char? overChar)
		{
			entity.Code = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		private void ReadErrorTypeValue(global::Solridex.Business.Contracts.MessageData entity, JsonReader reader, out char? overChar)
		{
			entity.ErrorType = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		private void ReadErrorCodeValue(global::Solridex.Business.Contracts.MessageData entity, JsonReader reader, out char? overChar)
		{
			entity.ErrorCode = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		private void ReadErrorValue(global::Solridex.Business.Contracts.MessageData entity, JsonReader reader, out char? overChar)
		{
			entity.Error = SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		private void ReadResultValue(global::Solridex.Business.Contracts.MessageData entity, JsonReader reader, out char? overChar)
		{
			entity.Result = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
        #endregion
        
		protected override void SerializeCore(JsonWriter writer, global::Solridex.Business.Contracts.MessageData entity)
		{
			if (entity == null)
			{
			    writer.WriteNullValue();
			    return;
			}
			
			using (var wrappedObject = writer.OpenObject())
			{
			    
			    wrappedObject.WritePropertyName("id");
			    writer.Write(entity.Id);
			    global::System.String iDToSerialize = entity.Body;
			    if (iDToSerialize != null)
			    {
			        wrappedObject.WritePropertyName("body");
			        writer.WriteStringValue(iDToSerialize);
			    }
			    global::System.DateTimeOffset? createDateTemp = entity.CreateDate;
			    if (createDateTemp != null)
			    {
			        global::System.String createDateToSerialize = createDateTemp.Value.ToString(CultureInfo.InvariantCulture);
			        if (createDateToSerialize != null)
			        {
			            wrappedObject.WritePropertyName("createDate");
			            writer.WriteStringValue(createDateToSerialize);
			        }
			    }
			    global::Solridex.Business.Contracts.FromData fromToSerialize = entity.From;
			    if (fromToSerialize != null)
			    {
			        wrappedObject.WritePropertyName("from");
			        SolridexBusinessContracts_FromData_StaticJsonSerializer.Instance.Serialize(writer, fromToSerialize);
			    }
			    global::Solridex.Business.Contracts.FromData toToSerialize = entity.To;
			    if (toToSerialize != null)
			    {
			        wrappedObject.WritePropertyName("to");
			        SolridexBusinessContracts_FromData_StaticJsonSerializer.Instance.Serialize(writer, toToSerialize);
			    }
			
			    wrappedObject.WritePropertyName("numReplies");
			    writer.Write(entity.NumReplies);
			    
			    wrappedObject.WritePropertyName("isReply");
			    writer.Write(entity.IsReply);
			    global::System.Int32? parentIdTemp = entity.ParentId;
			    if (parentIdTemp != null)
			    {
			        wrappedObject.WritePropertyName("parentId");
			        writer.Write(parentIdTemp.Value);
			    }
			
			    wrappedObject.WritePropertyName("broadcast");
			    writer.Write(entity.Broadcast);
			    global::Solridex.Business.Contracts.MessageReplyData[] latestRepliesToSerialize = entity.LatestReplies;
			    if (latestRepliesToSerialize != null)
			    {
			        wrappedObject.WritePropertyName("latestReplies");
			
			     writer.Write('[');
			     
			     var enumerator = latestRepliesToSerialize.GetEnumerator();
			     if (enumerator.MoveNext())
			     {
			         var sharedPriorItem = (global::Solridex.Business.Contracts.MessageReplyData)enumerator.Current;
			         if (sharedPriorItem == null)
			         {
			             writer.WriteNullValue();
			         }
			         else
			         {
			             SolridexBusinessContracts_MessageReplyData_StaticJsonSerializer.Instance.Serialize(writer, sharedPriorItem);
			         }
			     
			         while (enumerator.MoveNext())
			         {
			             writer.Write(',');
			             var sharedCurrentItem = (global::Solridex.Business.Contracts.MessageReplyData)enumerator.Current;
			             if (sharedCurrentItem == null)
			             {
			                 writer.WriteNullValue();
			             }
			             else
			             {
			                 SolridexBusinessContracts_MessageReplyData_StaticJsonSerializer.Instance.Serialize(writer, sharedCurrentItem);
			             }
			         }
			     }
			     writer.Write(']');
			 }
			
			    wrappedObject.WritePropertyName("unread");
			    writer.Write(entity.Unread);
			    global::System.String urlToSerialize = entity.Url;
			    if (urlToSerialize != null)
			    {
			        wrappedObject.WritePropertyName("url");
			        writer.WriteStringValue(urlToSerialize);
			    }
			    global::Solridex.Business.Contracts.ResponseMessageBase responseMessageToSerialize = entity.ResponseMessage;
			    if (responseMessageToSerialize != null)
			    {
			        wrappedObject.WritePropertyName("message");
			        SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Serialize(writer, responseMessageToSerialize);
			    }
			    global::System.Int32? codeTemp = entity.Code;
			    if (codeTemp != null)
			    {
			        wrappedObject.WritePropertyName("code");
			        writer.Write(codeTemp.Value);
			    }
			    global::System.String errorTypeTemp = entity.ErrorType;
			    if (errorTypeTemp != null)
			    {
			        global::System.String errorTypeToSerialize = errorTypeTemp;
			        if (errorTypeToSerialize != null)
			        {
			            wrappedObject.WritePropertyName("error_type");
			            writer.WriteStringValue(errorTypeToSerialize);
			        }
			    }
			    global::System.Int32? errorCodeTemp = entity.ErrorCode;
			    if (errorCodeTemp != null)
			    {
			        wrappedObject.WritePropertyName("error_code");
			        writer.Write(errorCodeTemp.Value);
			    }
			    global::Solridex.Business.Contracts.ResponseErrorData errorToSerialize = entity.Error;
			    if (errorToSerialize != null)
			    {
			        wrappedObject.WritePropertyName("error");
			        SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Serialize(writer, errorToSerialize);
			    }
			    global::System.String resultToSerialize = entity.Result;
			    if (resultToSerialize != null)
			    {
			        wrappedObject.WritePropertyName("result");
			        writer.WriteStringValue(resultToSerialize);
			    }
			
			}
		}
	}
}
