#pragma warning disable

using System;
using System.Collections.Generic;
using velneNex.Umbrella.Extensions;
using Umbrella.Web.Serialization.Json;


namespace Solridex.Support.Serialization
{
    /// <summary>
    ///  Serializer Implementation for FacebookMe.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
    public sealed class ApplicationFrameworkEntitiesFacebook_FacebookMe_StaticJsonSerializer
        : StaticJsonSerializerBase<global::ApplicationFramework.Entities.Facebook.FacebookMe>
    {
        /// <summary>
        ///  Constructs a new instance of the class.
        /// </summary>
        public ApplicationFrameworkEntitiesFacebook_FacebookMe_StaticJsonSerializer()
            : base(false)
        {
        }

        private static IStaticSerializer<global::ApplicationFramework.Entities.Facebook.FacebookMe> _instance = null;

        /// <summary>
        ///  Returns the "singleton" instance of the serializer instance.
        /// </summary>
        public static IStaticSerializer<global::ApplicationFramework.Entities.Facebook.FacebookMe> Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new global::Solridex.Support.Serialization.ApplicationFrameworkEntitiesFacebook_FacebookMe_StaticJsonSerializer();
                }
                return _instance;
            }
        }

        private static readonly Dictionary<string, Int32> _propertyMap = new Dictionary<string, Int32>(4, StringComparer.OrdinalIgnoreCase)
        {
            { "ID", 0 },
            { "NAME", 1 },
            { "EMAIL", 2 },
            { "BIRTHDAY", 3 }
        };

        /// <summary>
        ///  Assigns a value from the stream to a property on the entity.
        /// </summary>
        protected override void ReadProperty(global::ApplicationFramework.Entities.Facebook.FacebookMe entity, System.String propertyName, JsonReader reader, out System.Nullable<System.Char> overChar)
        {
            switch (_propertyMap.GetValueOrDefault(propertyName, -1)) {
                case 0:
                    ReadIdValue(entity, reader, out overChar);
                    break;

                case 1:
                    ReadNameValue(entity, reader, out overChar);
                    break;

                case 2:
                    ReadEmailValue(entity, reader, out overChar);
                    break;

                case 3:
                    ReadBirthdayValue(entity, reader, out overChar);
                    break;

                default:
                    reader.SkipItem(out overChar);
                    break;
            }
        }

        private void ReadIdValue(global::ApplicationFramework.Entities.Facebook.FacebookMe entity, JsonReader reader, out System.Nullable<System.Char> overChar) {
            entity.Id = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadNameValue(global::ApplicationFramework.Entities.Facebook.FacebookMe entity, JsonReader reader, out System.Nullable<System.Char> overChar) {
            entity.Name = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadEmailValue(global::ApplicationFramework.Entities.Facebook.FacebookMe entity, JsonReader reader, out System.Nullable<System.Char> overChar) {
            entity.Email = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadBirthdayValue(global::ApplicationFramework.Entities.Facebook.FacebookMe entity, JsonReader reader, out System.Nullable<System.Char> overChar) {
            entity.Birthday = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        /// <summary>
        ///  Writes the content of the entity to the stream.
        /// </summary>
        protected override void SerializeCore(JsonWriter writer, global::ApplicationFramework.Entities.Facebook.FacebookMe entity)
        {
            if (entity == null) {
                writer.WriteNullValue();
                return;
            }
            using(var objectWriter = writer.OpenObject())
            {
                {
                    var value = default(System.String);
                    value = entity.Id;
                    if ((value != null))
                    {
                        objectWriter.WritePropertyName("id");
                        writer.WriteStringValue(value);
                    }
                }

                {
                    var value = default(System.String);
                    value = entity.Name;
                    if ((value != null))
                    {
                        objectWriter.WritePropertyName("name");
                        writer.WriteStringValue(value);
                    }
                }

                {
                    var value = default(System.String);
                    value = entity.Email;
                    if ((value != null))
                    {
                        objectWriter.WritePropertyName("email");
                        writer.WriteStringValue(value);
                    }
                }

                {
                    var value = default(System.String);
                    value = entity.Birthday;
                    if ((value != null))
                    {
                        objectWriter.WritePropertyName("birthday");
                        writer.WriteStringValue(value);
                    }
                }
            }
        }
    }
}

#pragma warning restore
