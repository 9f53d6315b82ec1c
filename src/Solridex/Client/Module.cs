/*
 * InitializeCore runs InitializeFast on the container, then sets a process-wide static flag that
 * makes QueryExecutionExtensions use its new HTTP stack.
 */
using velneNex.Umbrella.Patterns.IoC;
using velneNex.Umbrella.Web.Query;

namespace Solridex.Client
{
    public class Module
    {
        public static void InitializeCore(Container container)
        {
            InitializeFast(container);

            QueryExecutionExtensions.UseNewHttpStack = true;
        }

        static void InitializeFast(Container container)
        {
        }

        static void RegisterAppServices(Container container)
        {
        }
    }
}
