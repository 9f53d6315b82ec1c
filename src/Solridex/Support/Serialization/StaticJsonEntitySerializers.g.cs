using System;
using System.Collections.Generic;
using velneNex.Umbrella.Extensions;
using Umbrella.Web.Serialization;
using Umbrella.Web.Serialization.Json;

namespace Solridex.Support.Serialization
{
    /// <summary>
    /// Generated serialization code for the Solridex.Business.Contracts.FeedContentData entity.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
    public sealed class SolridexBusinessContracts_FeedContentData_StaticJsonSerializer : StaticJsonSerializerBase<global::Solridex.Business.Contracts.FeedContentData>
    {
        public SolridexBusinessContracts_FeedContentData_StaticJsonSerializer()
            : base(forMemberNames: false)
        {
        }

        private static IStaticSerializer<global::Solridex.Business.Contracts.FeedContentData> _instance = null;

        public static IStaticSerializer<global::Solridex.Business.Contracts.FeedContentData> Instance
        {
            get { return _instance ?? (_instance = new SolridexBusinessContracts_FeedContentData_StaticJsonSerializer()); }
        }

        private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(9, StringComparer.OrdinalIgnoreCase)
        {
            { "STORY", 0 },
            { "HIGHLIGHT_COLOUR", 1 },
            { "USER", 2 },
            { "VOTER", 3 },
            { "FOLLOWER", 4 },
            { "FOLLOWED", 5 },
            { "COMMENT", 6 },
            { "MESSAGE", 7 },
            { "LIST", 8 },
        };

        /// <summary>
        /// Reads the specified property and updates the specified object.
        /// </summary>
        /// <param name="entity">The object instance.</param>
        /// <param name="propertyName">The property name.</param>
        /// <param name="reader">The reader.</param>
        /// <param name="overChar">The out value that is set to the next read character <c>after</c> reading the property value.</param>
        protected override void ReadProperty(global::Solridex.Business.Contracts.FeedContentData entity, string propertyName, JsonReader reader, out char? overChar)
        {
            switch (_propertyMap.GetValueOrDefault(propertyName, -1))
            {
                case 0:
                    ReadStoryValue(entity, reader, out overChar);
                    break;
                case 1:
                    ReadHighlightColorValue(entity, reader, out overChar);
                    break;
                case 2:
                    ReadUserValue(entity, reader, out overChar);
                    break;
                case 3:
                    ReadVoterValue(entity, reader, out overChar);
                    break;
                case 4:
                    ReadFollowerValue(entity, reader, out overChar);
                    break;
                case 5:
                    ReadFollowedValue(entity, reader, out overChar);
                    break;
                case 6:
                    ReadCommentValue(entity, reader, out overChar);
                    break;
                case 7:
                    ReadMessageValue(entity, reader, out overChar);
                    break;
                case 8:
                    ReadReadingListValue(entity, reader, out overChar);
                    break;
                default:
                    reader.SkipItem(out overChar);
                    break;
            }
        }

        /// <summary>
        /// Reads the value of the story property owned by this object with the specified reader.
        /// </summary>
        /// <param name="entity">The object instance.</param>
        /// <param name="reader">The reader.</param>
        /// <param name="overChar">The out value that is set to the next read character <c>after</c> reading the property value.</param>
        private void ReadStoryValue(global::Solridex.Business.Contracts.FeedContentData entity, JsonReader reader, out char? overChar)
        {
            entity.Story = SolridexBusinessContracts_StoryData_StaticJsonSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        /// <summary>
        /// Reads the value of the highlightColor property owned by this object with the specified reader.
        /// </summary>
        /// <param name="entity">The object instance.</param>
        /// <param name="reader">The reader.</param>
        /// <param name="overChar">The out value that is set to the next read character <c>after</c> reading the property value.</param>
        private void ReadHighlightColorValue(global::Solridex.Business.Contracts.FeedContentData entity, JsonReader reader, out char? overChar)
        {
            entity.HighlightColor = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        /// <summary>
        /// Reads the value of the user property owned by this object with the specified reader.
        /// </summary>
        /// <param name="entity">The object instance.</param>
        /// <param name="reader">The reader.</param>
        /// <param name="overChar">The out value that is set to the next read character <c>after</c> reading the property value.</param>
        private void ReadUserValue(global::Solridex.Business.Contracts.FeedContentData entity, JsonReader reader, out char? overChar)
        {
            entity.User = SolridexBusinessContracts_UserData_StaticJsonSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        /// <summary>
        /// Reads the value of the voter property owned by this object with the specified reader.
        /// </summary>
        /// <param name="entity">The object instance.</param>
        /// <param name="reader">The reader.</param>
        /// <param name="overChar">The out value that is set to the next read character <c>after</c> reading the property value.</param>
        private void ReadVoterValue(global::Solridex.Business.Contracts.FeedContentData entity, JsonReader reader, out char? overChar)
        {
            entity.Voter = SolridexBusinessContracts_UserData_StaticJsonSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        /// <summary>
        /// Reads the value of the follower property owned by this object with the specified reader.
        /// </summary>
        /// <param name="entity">The object instance.</param>
        /// <param name="reader">The reader.</param>
        /// <param name="overChar">The out value that is set to the next read character <c>after</c> reading the property value.</param>
        private void ReadFollowerValue(global::Solridex.Business.Contracts.FeedContentData entity, JsonReader reader, out char? overChar)
        {
            entity.Follower = SolridexBusinessContracts_UserData_StaticJsonSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        /// <summary>
        /// Reads the value of the followed property owned by this object with the specified reader.
        /// </summary>
        /// <param name="entity">The object instance.</param>
        /// <param name="reader">The reader.</param>
        /// <param name="overChar">The out value that is set to the next read character <c>after</c> reading the property value.</param>
        private void ReadFollowedValue(global::Solridex.Business.Contracts.FeedContentData entity, JsonReader reader, out char? overChar)
        {
            entity.Followed = SolridexBusinessContracts_UserData_StaticJsonSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        /// <summary>
        /// Reads the value of the comment property owned by this object with the specified reader.
        /// </summary>
        /// <param name="entity">The object instance.</param>
        /// <param name="reader">The reader.</param>
        /// <param name="overChar">The out value that is set to the next read character <c>after</c> reading the property value.</param>
        private void ReadCommentValue(global::Solridex.Business.Contracts.FeedContentData entity, JsonReader reader, out char? overChar)
        {
            entity.Comment = SolridexBusinessContracts_CommentData_StaticJsonSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        /// <summary>
        /// Reads the value of the message property owned by this object with the specified reader.
        /// </summary>
        /// <param name="entity">The object instance.</param>
        /// <param name="reader">The reader.</param>
        /// <param name="overChar">The out value that is set to the next read character <c>after</c> reading the property value.</param>
        private void ReadMessageValue(global::Solridex.Business.Contracts.FeedContentData entity, JsonReader reader, out char? overChar)
        {
            entity.Message = SolridexBusinessContracts_MessageData_StaticJsonSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        /// <summary>
        /// Reads the value of the readingList property owned by this object with the specified reader.
        /// </summary>
        /// <param name="entity">The object instance.</param>
        /// <param name="reader">The reader.</param>
        /// <param name="overChar">The out value that is set to the next read character <c>after</c> reading the property value.</param>
        private void ReadReadingListValue(global::Solridex.Business.Contracts.FeedContentData entity, JsonReader reader, out char? overChar)
        {
            entity.ReadingList = SolridexBusinessContracts_ReadingListData_StaticJsonSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        /// <summary>
        /// Serializes the object into the <see cref="JsonWriter" /> buffer.
        /// </summary>
        /// <param name="writer">The writer to write the serialized object into.</param>
        /// <param name="entity">The object to serialize.</param>
        protected override void SerializeCore(JsonWriter writer, global::Solridex.Business.Contracts.FeedContentData entity)
        {
            if (entity == null)
            {
                writer.WriteNullValue();
                return;
            }
		
            using (var jsonWriter = writer.OpenObject())
            {
                global::Solridex.Business.Contracts.StoryData propertyValue0 = entity.Story;
                if (propertyValue0 != null)
                {
                    jsonWriter.WritePropertyName("story");
                    SolridexBusinessContracts_StoryData_StaticJsonSerializer.Instance.Serialize(writer, propertyValue0);
                }

                string propertyValue1 = entity.HighlightColor;
                if (propertyValue1 != null)
                {
                    jsonWriter.WritePropertyName("highlight_colour");
                    writer.WriteStringValue(propertyValue1);
                }

                global::Solridex.Business.Contracts.UserData propertyValue2 = entity.User;
                if (propertyValue2 != null)
                {
                    jsonWriter.WritePropertyName("user");
                    SolridexBusinessContracts_UserData_StaticJsonSerializer.Instance.Serialize(writer, propertyValue2);
                }

                global::Solridex.Business.Contracts.UserData propertyValue3 = entity.Voter;
                if (propertyValue3 != null)
                {
                    jsonWriter.WritePropertyName("voter");
                    SolridexBusinessContracts_UserData_StaticJsonSerializer.Instance.Serialize(writer, propertyValue3);
                }

                global::Solridex.Business.Contracts.UserData propertyValue4 = entity.Follower;
                if (propertyValue4 != null)
                {
                    jsonWriter.WritePropertyName("follower");
                    SolridexBusinessContracts_UserData_StaticJsonSerializer.Instance.Serialize(writer, propertyValue4);
                }

                global::Solridex.Business.Contracts.UserData propertyValue5 = entity.Followed;
                if (propertyValue5 != null)
                {
                    jsonWriter.WritePropertyName("followed");
                    SolridexBusinessContracts_UserData_StaticJsonSerializer.Instance.Serialize(writer, propertyValue5);
                }

                global::Solridex.Business.Contracts.CommentData propertyValue6 = entity.Comment;
                if (propertyValue6 != null)
                {
                    jsonWriter.WritePropertyName("comment");
                    SolridexBusinessContracts_CommentData_StaticJsonSerializer.Instance.Serialize(writer, propertyValue6);
                }

                global::Solridex.Business.Contracts.MessageData propertyValue7 = entity.Message;
                if (propertyValue7 != null)
                {
                    jsonWriter.WritePropertyName("message");
                    SolridexBusinessContracts_MessageData_StaticJsonSerializer.Instance.Serialize(writer, propertyValue7);
                }

                global::Solridex.Business.Contracts.ReadingListData propertyValue8 = entity.ReadingList;
                if (propertyValue8 != null)
                {
                    jsonWriter.WritePropertyName("list");
                    SolridexBusinessContracts_ReadingListData_StaticJsonSerializer.Instance.Serialize(writer, propertyValue8);
                }
            }
        }
    }
}

namespace Solridex.Support.Serialization
{
    /// <summary>
    /// Generated serialization code for the Solridex.Business.Contracts.ReportFlowData entity.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
    public sealed class SolridexBusinessContracts_ReportFlowData_StaticJsonSerializer : StaticJsonSerializerBase<global::Solridex.Business.Contracts.ReportFlowData>
    {
        public SolridexBusinessContracts_ReportFlowData_StaticJsonSerializer()
            : base(forMemberNames: false)
        {
        }

        private static IStaticSerializer<global::Solridex.Business.Contracts.ReportFlowData> _instance = null;

        public static IStaticSerializer<global::Solridex.Business.Contracts.ReportFlowData> Instance
        {
            get { return _instance ?? (_instance = new SolridexBusinessContracts_ReportFlowData_StaticJsonSerializer()); }
        }

        private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(8, StringComparer.OrdinalIgnoreCase)
        {
            { "ID", 0 },
            { "TITLE", 1 },
            { "HEADER", 2 },
            { "FOOTER", 3 },
            { "TICKETFORMID", 4 },
            { "TICKETSUBJECT", 5 },
            { "ISFINAL", 6 },
            { "ITEMS", 7 },
        };

        /// <summary>
        /// Reads the specified property and updates the specified object.
        /// </summary>
        /// <param name="entity">The object instance.</param>
        /// <param name="propertyName">The property name.</param>
        /// <param name="reader">The reader.</param>
        /// <param name="overChar">The out value that is set to the next read character <c>after</c> reading the property value.</param>
        protected override void ReadProperty(global::Solridex.Business.Contracts.ReportFlowData entity, string propertyName, JsonReader reader, out char? overChar)
        {
            switch (_propertyMap.GetValueOrDefault(propertyName, -1))
            {
                case 0:
                    ReadIdValue(entity, reader, out overChar);
                    break;
                case 1:
                    ReadTitleValue(entity, reader, out overChar);
                    break;
                case 2:
                    ReadHeaderValue(entity, reader, out overChar);
                    break;
                case 3:
                    ReadFooterValue(entity, reader, out overChar);
                    break;
                case 4:
                    ReadTicketFormIdValue(entity, reader, out overChar);
                    break;
                case 5:
                    ReadTicketSubjectValue(entity, reader, out overChar);
                    break;
                case 6:
                    ReadIsFinalValue(entity, reader, out overChar);
                    break;
                case 7:
                    ReadItemsValue(entity, reader, out overChar);
                    break;
                default:
                    reader.SkipItem(out overChar);
                    break;
            }
        }

        /// <summary>
        /// Reads the value of the id property owned by this object with the specified reader.
        /// </summary>
        /// <param name="entity">The object instance.</param>
        /// <param name="reader">The reader.</param>
        /// <param name="overChar">The out value that is set to the next read character <c>after</c> reading the property value.</param>
        private void ReadIdValue(global::Solridex.Business.Contracts.ReportFlowData entity, JsonReader reader, out char? overChar)
        {
            entity.Id = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        /// <summary>
        /// Reads the value of the title property owned by this object with the specified reader.
        /// </summary>
        /// <param name="entity">The object instance.</param>
        /// <param name="reader">The reader.</param>
        /// <param name="overChar">The out value that is set to the next read character <c>after</c> reading the property value.</param>
        private void ReadTitleValue(global::Solridex.Business.Contracts.ReportFlowData entity, JsonReader reader, out char? overChar)
        {
            entity.Title = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        /// <summary>
        /// Reads the value of the header property owned by this object with the specified reader.
        /// </summary>
        /// <param name="entity">The object instance.</param>
        /// <param name="reader">The reader.</param>
        /// <param name="overChar">The out value that is set to the next read character <c>after</c> reading the property value.</param>
        private void ReadHeaderValue(global::Solridex.Business.Contracts.ReportFlowData entity, JsonReader reader, out char? overChar)
        {
            entity.Header = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        /// <summary>
        /// Reads the value of the footer property owned by this object with the specified reader.
        /// </summary>
        /// <param name="entity">The object instance.</param>
        /// <param name="reader">The reader.</param>
        /// <param name="overChar">The out value that is set to the next read character <c>after</c> reading the property value.</param>
        private void ReadFooterValue(global::Solridex.Business.Contracts.ReportFlowData entity, JsonReader reader, out char? overChar)
        {
            entity.Footer = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        /// <summary>
        /// Reads the value of the ticketFormId property owned by this object with the specified reader.
        /// </summary>
        /// <param name="entity">The object instance.</param>
        /// <param name="reader">The reader.</param>
        /// <param name="overChar">The out value that is set to the next read character <c>after</c> reading the property value.</param>
        private void ReadTicketFormIdValue(global::Solridex.Business.Contracts.ReportFlowData entity, JsonReader reader, out char? overChar)
        {
            entity.TicketFormId = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        /// <summary>
        /// Reads the value of the ticketSubject property owned by this object with the specified reader.
        /// </summary>
        /// <param name="entity">The object instance.</param>
        /// <param name="reader">The reader.</param>
        /// <param name="overChar">The out value that is set to the next read character <c>after</c> reading the property value.</param>
        private void ReadTicketSubjectValue(global::Solridex.Business.Contracts.ReportFlowData entity, JsonReader reader, out char? overChar)
        {
            entity.TicketSubject = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        /// <summary>
        /// Reads the value of the isFinal property owned by this object with the specified reader.
        /// </summary>
        /// <param name="entity">The object instance.</param>
        /// <param name="reader">The reader.</param>
        /// <param name="overChar">The out value that is set to the next read character <c>after</c> reading the property value.</param>
        private void ReadIsFinalValue(global::Solridex.Business.Contracts.ReportFlowData entity, JsonReader reader, out char? overChar)
        {
            entity.IsFinal = reader.ReadBoolean(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        /// <summary>
        /// Reads the value of the items property owned by this object with the specified reader.
        /// </summary>
        /// <param name="entity">The object instance.</param>
        /// <param name="reader">The reader.</param>
        /// <param name="overChar">The out value that is set to the next read character <c>after</c> reading the property value.</param>
        private void ReadItemsValue(global::Solridex.Business.Contracts.ReportFlowData entity, JsonReader reader, out char? overChar)
        {
            var collectionType = reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar);
            if (collectionType == JsonReaderExtension.CollectionType.SingleItem)
            {
                var items = new List<global::Solridex.Business.Contracts.SupportNodeData>();
                var result = default(global::Solridex.Business.Contracts.SupportNodeData);
                result = SolridexBusinessContracts_SupportNodeData_StaticJsonSerializer.Instance.Deserialize(reader, overChar.Value, out overChar);
                items.Add(result);
                entity.Items = items.ToArray();
            }
            else if (collectionType == JsonReaderExtension.CollectionType.Collection)
            {
                var items = new List<global::Solridex.Business.Contracts.SupportNodeData>();
                var result = default(global::Solridex.Business.Contracts.SupportNodeData);
                while (reader.MoveToNextCollectionItem(ref overChar))
                {
                    result = SolridexBusinessContracts_SupportNodeData_StaticJsonSerializer.Instance.Deserialize(reader, overChar ?? reader.ReadNonWhiteSpaceChar(), out overChar);
                    items.Add(result);
                }
                entity.Items = items.ToArray();
            }
        }

        /// <summary>
        /// Serializes the object into the <see cref="JsonWriter" /> buffer.
        /// </summary>
        /// <param name="writer">The writer to write the serialized object into.</param>
        /// <param name="entity">The object to serialize.</param>
        protected override void SerializeCore(JsonWriter writer, global::Solridex.Business.Contracts.ReportFlowData entity)
        {
            if (entity == null)
            {
                writer.WriteNullValue();
                return;
            }
		
            using (var jsonWriter = writer.OpenObject())
            {
                string propertyValue0 = entity.Id;
                if (propertyValue0 != null)
                {
                    jsonWriter.WritePropertyName("id");
                    writer.WriteStringValue(propertyValue0);
                }

                string propertyValue1 = entity.Title;
                if (propertyValue1 != null)
                {
                    jsonWriter.WritePropertyName("title");
                    writer.WriteStringValue(propertyValue1);
                }

                string propertyValue2 = entity.Header;
                if (propertyValue2 != null)
                {
                    jsonWriter.WritePropertyName("header");
                    writer.WriteStringValue(propertyValue2);
                }

                string propertyValue3 = entity.Footer;
                if (propertyValue3 != null)
                {
                    jsonWriter.WritePropertyName("footer");
                    writer.WriteStringValue(propertyValue3);
                }

                string propertyValue4 = entity.TicketFormId;
                if (propertyValue4 != null)
                {
                    jsonWriter.WritePropertyName("ticketFormId");
                    writer.WriteStringValue(propertyValue4);
                }

                string propertyValue5 = entity.TicketSubject;
                if (propertyValue5 != null)
                {
                    jsonWriter.WritePropertyName("ticketSubject");
                    writer.WriteStringValue(propertyValue5);
                }

                jsonWriter.WritePropertyName("isFinal");
                writer.Write(entity.IsFinal);
                global::Solridex.Business.Contracts.SupportNodeData[] propertyValue7 = entity.Items;
                if (propertyValue7 != null)
                {
                    jsonWriter.WritePropertyName("items");
                    writer.Write('[');
                    var enumerator = propertyValue7.GetEnumerator();
                    if (enumerator.MoveNext())
                    {
                        var arrayItem = (global::Solridex.Business.Contracts.SupportNodeData)enumerator.Current;
                        if (arrayItem != null)
                        {
                            SolridexBusinessContracts_SupportNodeData_StaticJsonSerializer.Instance.Serialize(writer, arrayItem);
                        }
                        else
                        {
                            writer.WriteNullValue();
                        }
                        while (enumerator.MoveNext())
                        {
                            writer.Write(',');
                            var innerArrayItem = (global::Solridex.Business.Contracts.SupportNodeData)enumerator.Current;
                            if (innerArrayItem != null)
                            {
                                SolridexBusinessContracts_SupportNodeData_StaticJsonSerializer.Instance.Serialize(writer, innerArrayItem);
                            }
                            else
                            {
                                writer.WriteNullValue();
                            }
                        }
                    }
                    writer.Write(']');
                }
            }
        }
    }
}
