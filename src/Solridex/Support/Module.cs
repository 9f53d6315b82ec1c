/*
 * Sets up core support on a container by giving the serialization setup a deferred lookup of the
 * serializer registered as JsonSerializer.
 */
using velneNex.Umbrella.Extensions;
using Solridex.Support.Serialization;

namespace Solridex.Support
{
    public class Module
    {
        public static void InitializeCore(velneNex.Umbrella.Patterns.IoC.Container container)
        {
            container.Validation().NotNull("container");

            // The named lookup runs only when this lambda is invoked, not during this call.
            Serialization.Module.Initialize(container, () => container.ResolveNamed<velneNex.Umbrella.Patterns.Serialization.ISerializer>("JsonSerializer"));
        }
    }
}
