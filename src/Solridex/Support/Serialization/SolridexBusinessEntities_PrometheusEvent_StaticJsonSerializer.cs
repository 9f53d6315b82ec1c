using Solridex.Business.Entities;

using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using velneNex.Umbrella.Extensions;
using Umbrella.Web.Serialization.Json;

namespace Solridex.Support.Serialization
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
    public sealed class SolridexBusinessEntities_PrometheusEvent_StaticJsonSerializer : StaticJsonSerializerBase<Solridex.Business.Entities.PrometheusEvent>
    {
        public static IStaticSerializer<Solridex.Business.Entities.PrometheusEvent> Instance
        {
            get { return _instance ?? (_instance = new SolridexBusinessEntities_PrometheusEvent_StaticJsonSerializer()); }
        }
        private static IStaticSerializer<Solridex.Business.Entities.PrometheusEvent> _instance = null;

        public SolridexBusinessEntities_PrometheusEvent_StaticJsonSerializer() : base(false) { }

        private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(0, StringComparer.OrdinalIgnoreCase)
        {
        };

        protected override void ReadProperty(Solridex.Business.Entities.PrometheusEvent entity, string propertyName, JsonReader reader, out char? overChar)
        {
            switch (_propertyMap.GetValueOrDefault(propertyName, -1))
            {
                default:
                    reader.SkipItem(out overChar);
                    break;
            }
        }

        protected override void SerializeCore(JsonWriter writer, Solridex.Business.Entities.PrometheusEvent entity)
        {
            if (entity == null)
            {
                writer.WriteNullValue();
            }
            else using (writer.OpenObject())
            {
            }
        }
    }
}
