namespace Solridex.Support.Serialization
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Runtime.CompilerServices;
    using velneNex.Umbrella;
    using velneNex.Umbrella.Extensions;
    using Umbrella.Web.Serialization.Json;
    using Solridex.Business.Contracts;

    /// <summary>
    /// Provides Json serialization for <see cref="Solridex.Business.Contracts.FromData" />.
    /// </summary>
    [GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
    public sealed class SolridexBusinessContracts_FromData_StaticJsonSerializer : StaticJsonSerializerBase<Solridex.Business.Contracts.FromData>
    {

        /// <summary>
        /// Gets the static serializer instance.
        /// </summary>
        /// <value>The static serializer instance.</value>
        public static IStaticSerializer<Solridex.Business.Contracts.FromData> Instance
        {
            get
            {
                return _instance ?? (_instance = new SolridexBusinessContracts_FromData_StaticJsonSerializer());
            }
        }
        private static IStaticSerializer<Solridex.Business.Contracts.FromData> _instance = null;

        /// <summary>
        /// Initializes a new instance of the <see
        /// cref="Solridex.Support.Serialization.SolridexBusinessContracts_FromData_StaticJsonSerializer" />
        /// class.
        /// </summary>
        public SolridexBusinessContracts_FromData_StaticJsonSerializer() : 
                base(false)
        {
        }


        /// <summary>
        /// Reads the property.
        /// </summary>
        /// <param name="entity">The entity instance.</param>
        /// <param name="propertyName">The name of the property.</param>
        /// <param name="reader">The reader instance.</param>
        /// <param name="overChar">The parameter that may hold the over read char.</param>
        protected override void ReadProperty(Solridex.Business.Contracts.FromData entity, string propertyName, JsonReader reader, out char? overChar)
        {
            switch (_propertyMap.GetValueOrDefault(propertyName, -1))
            {
                case 0:
                    this.ReadNameValue(entity, reader, out overChar);
                    return;
                case 1:
                    this.ReadRealnameValue(entity, reader, out overChar);
                    return;
                case 2:
                    this.ReadAvatarValue(entity, reader, out overChar);
                    return;
                case 3:
                    this.ReadIsActiveValue(entity, reader, out overChar);
                    return;
                default:
                    reader.SkipItem(out overChar);
                    return;
            }
        }

        private void ReadNameValue(Solridex.Business.Contracts.FromData entity, JsonReader reader, out char? overChar)
        {
            entity.Name = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadRealnameValue(Solridex.Business.Contracts.FromData entity, JsonReader reader, out char? overChar)
        {
            entity.Realname = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadAvatarValue(Solridex.Business.Contracts.FromData entity, JsonReader reader, out char? overChar)
        {
            entity.Avatar = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadIsActiveValue(Solridex.Business.Contracts.FromData entity, JsonReader reader, out char? overChar)
        {
            entity.IsActive = reader.ReadBoolean(reader.ReadNonWhiteSpaceChar(), out overChar);
        }


        /// <summary>
        /// Serializers the core.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="entity">The entity.</param>
        protected override void SerializeCore(JsonWriter writer, Solridex.Business.Contracts.FromData entity)
        {
            if (entity == null)
            {
                writer.WriteNullValue();
                return;
            }

            using (var objectWriter = writer.OpenObject())
            {
                var name = entity.Name;
                if (name != null)
                {
                    objectWriter.WritePropertyName("name");
                    writer.WriteStringValue(name);
                }

                var realname = entity.Realname;
                if (realname != null)
                {
                    objectWriter.WritePropertyName("realname");
                    writer.WriteStringValue(realname);
                }

                var avatar = entity.Avatar;
                if (avatar != null)
                {
                    objectWriter.WritePropertyName("avatar");
                    writer.WriteStringValue(avatar);
                }

                objectWriter.WritePropertyName("isActive");
                writer.Write(entity.IsActive);
            }
        }

        private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(4, StringComparer.OrdinalIgnoreCase)
        {
            { "NAME", 0 },
            { "REALNAME", 1 },
            { "AVATAR", 2 },
            { "ISACTIVE", 3 }
        };
    }
}
