/*
 * Holds a process-wide animation-detection switch, which the static constructor turns on by
 * default.
 */
namespace velneNex.Umbrella.Presentation.Light.Extensions.LoadingOrchestration
{
	public static class OrchestrationConfiguration
	{
		static OrchestrationConfiguration()
		{
			EnableAnimationDetection = true;
		}

		public static bool EnableAnimationDetection { get; set; }
	}
}
