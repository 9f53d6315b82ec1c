/*
 * Holds the global default behaviour for dynamic properties, which is SubscribeOnViewLoaded unless
 * reassigned. It also keeps a retired ScheduleOnDispatcher switch: any use of it fails to compile,
 * and setting it to true throws.
 */
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;

namespace velneNex.Umbrella.Presentation.Light
{
	public static class DynamicPropertiesConfiguration
	{
        static DynamicPropertiesConfiguration()
        {
            DefaultDynamicPropertyBehavior = DynamicPropertyBehavior.SubscribeOnViewLoaded;
        }

        [System.Obsolete("Scheduling DynamicProperties on background is now prohibited, this settings must stay to false.", true)]
		public static bool ScheduleOnDispatcher { set { if (value) throw new System.NotSupportedException("Scheduling DynamicProperties on background is now prohibited."); } }

		public static DynamicPropertyBehavior DefaultDynamicPropertyBehavior { get; set; }
	}
}
