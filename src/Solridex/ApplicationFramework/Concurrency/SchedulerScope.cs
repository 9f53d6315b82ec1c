/*
 * Byte-backed scheduler scopes that the extension methods pass to
 * IBackgroundSchedulerProvider.Get; Idle sits at the byte maximum of 255.
 */
using ApplicationFramework.Concurrency;
using velneNex.Umbrella;
using velneNex.Umbrella.Concurrency;

namespace ApplicationFramework.Concurrency
{
	public enum SchedulerScope : byte
	{
		// Higher Priority  (0 - 99)
		ApplicationInitialization = 15,
		GenericBackgroundProcessing = 25,

		ServiceRequests = 50,	

		FileAndDatabase = 100,
Logging = 200,

		// Lower Priority (200 - 255)
		Idle = 255
	}
}
