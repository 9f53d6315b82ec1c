using System;
using velneNex.Umbrella.Patterns.Serialization;
using velneNex.Umbrella.Extensions;

namespace Solridex.Support.Serialization
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
    public class Module
    {
        public static void Initialize(velneNex.Umbrella.Patterns.IoC.Container container, Func<ISerializer> innerSerializerFactory = null)
        {
            container.Validation().NotNull("container");
            InitSerializer(factory => container.Register(c => factory(innerSerializerFactory == null ? null : innerSerializerFactory())));
        }
        private static void InitSerializer(Action<Func<ISerializer, ISerializer>> serializerRegister)
        {
            serializerRegister(innerSerializer => new JsonStaticSerializer(innerSerializer, null));
        }
    }
}
