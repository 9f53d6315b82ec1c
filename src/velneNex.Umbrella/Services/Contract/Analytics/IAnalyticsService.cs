/*
 * Log types and the analytics backend contract. Both members are hidden from editors; the
 * extension helpers in this namespace call them to send entries and locations.
 */
using System.ComponentModel;
using System.Reactive;

namespace velneNex.Umbrella.Services.Contract.Analytics
{
	public enum LogTypes
	{
		Event,

		Error,

		Navigation
	}

	public interface IAnalyticsService
	{
        string Name { get; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        IAsyncValue<Unit> SetLocation(double latitude, double longitude, float accuracy);

        [EditorBrowsable(EditorBrowsableState.Never)]
		IAsyncValue<Unit> Log(IAnalyticsEntry entry);
	}
}
