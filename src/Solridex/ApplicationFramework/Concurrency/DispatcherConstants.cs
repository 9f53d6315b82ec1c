/*
 * Four string constants naming dispatcher priorities: Idle, Low, Normal and High.
 */
namespace ApplicationFramework.Concurrency
{
	public static class DispatcherConstants
	{
		public const string Idle = "DispatcherIdle";
		public const string Low = "DispatcherLow";
		public const string High = "DispatcherHigh";
		public const string Normal = "DispatcherNormal";
	}
}
