/*
 * Reads and writes InboxMessageData as a JSON object with three members: recentMessage, unread and
 * user. ReadProperty maps each incoming name case-insensitively through _propertyMap to one reader
 * and skips names it does not know. The nested message and user objects are handled, in both
 * directions, by the MessageData and FromData serializers' shared Instance. SerializeCore writes
 * recentMessage, unread and user in that order, leaving out a null message or user.
 */
using System;
using System.Collections.Generic;
using velneNex.Umbrella.Extensions;
using Umbrella.Web.Serialization.Json;
using Solridex.Business.Contracts;

namespace Solridex.Support.Serialization
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
    public sealed class SolridexBusinessContracts_InboxMessageData_StaticJsonSerializer : Umbrella.Web.Serialization.Json.StaticJsonSerializerBase<Solridex.Business.Contracts.InboxMessageData>
    {
        public SolridexBusinessContracts_InboxMessageData_StaticJsonSerializer() : base(false)
        {
            return;
        }

        /// <summary>
        /// Built on first access and cached in _instance. There is no lock, so simultaneous first
        /// calls may each create one, and the last assignment is kept.
        /// </summary>
        public static Umbrella.Web.Serialization.Json.IStaticSerializer<Solridex.Business.Contracts.InboxMessageData> Instance
        {
            get
            {
                return _instance = _instance ?? new SolridexBusinessContracts_InboxMessageData_StaticJsonSerializer();
            }
        }

        protected override void ReadProperty(Solridex.Business.Contracts.InboxMessageData entity, string propertyName, Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            // An unknown name gives -1, so the default branch skips its value. The comparer
            // ignores case, so "recentMessage" matches "RECENTMESSAGE".
            switch (_propertyMap.GetValueOrDefault(propertyName, -1))
            {
                case 0:
                    {
                        this.ReadRecentMessageValue(entity, reader, out overChar);
                        return;
                    }
                case 1:
                    {
                        this.ReadUnreadValue(entity, reader, out overChar);
                        return;
                    }
                case 2:
                    {
                        this.ReadUserValue(entity, reader, out overChar);
                        return;
                    }
                default:
                    {
                        reader.SkipItem(out overChar);
                        return;
                    }
            }
        }

        private void ReadRecentMessageValue(Solridex.Business.Contracts.InboxMessageData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            // The nested message is read by the MessageData serializer, starting from the first
            // non-whitespace character of its value.
            entity.RecentMessage = SolridexBusinessContracts_MessageData_StaticJsonSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
            return;
        }

        private void ReadUnreadValue(Solridex.Business.Contracts.InboxMessageData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            // Unread is a plain int, so it is read with ReadInteger rather than a nullable reader.
            entity.Unread = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
            return;
        }

        private void ReadUserValue(Solridex.Business.Contracts.InboxMessageData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            entity.User = SolridexBusinessContracts_FromData_StaticJsonSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
            return;
        }

        /// <summary>
        /// A null entity becomes JSON null and no object is opened.
        /// </summary>
        protected override void SerializeCore(Umbrella.Web.Serialization.Json.JsonWriter writer, Solridex.Business.Contracts.InboxMessageData entity)
        {
            if (entity == null)
            {
                writer.WriteNullValue();
                return;
            }

            using (Umbrella.Web.Serialization.Json.JsonWriterExtensions.JsonObjectWriter ow = writer.OpenObject())
            {
                Solridex.Business.Contracts.MessageData v0 = entity.RecentMessage;
                if (v0 != null)
                {
                    ow.WritePropertyName("recentMessage");
                    SolridexBusinessContracts_MessageData_StaticJsonSerializer.Instance.Serialize(writer, v0);
                }

                // "unread" is written on every call, including when it is 0, widened to long.
                ow.WritePropertyName("unread");
                writer.Write((long)entity.Unread);
                Solridex.Business.Contracts.FromData v1 = entity.User;
                if (v1 != null)
                {
                    ow.WritePropertyName("user");
                    SolridexBusinessContracts_FromData_StaticJsonSerializer.Instance.Serialize(writer, v1);
                }
            }

            return;
        }

        static Umbrella.Web.Serialization.Json.IStaticSerializer<Solridex.Business.Contracts.InboxMessageData> _instance = null;

        /// <summary>
        /// Indexes 0 to 2 must match the case labels in ReadProperty, and the capacity 3 equals the
        /// entry count.
        /// </summary>
        static readonly System.Collections.Generic.Dictionary<string, int> _propertyMap = new System.Collections.Generic.Dictionary<string, int>(3, StringComparer.OrdinalIgnoreCase)
{
    { "RECENTMESSAGE", 0 },

    { "UNREAD", 1 },

    { "USER", 2 }
};
    }
}
