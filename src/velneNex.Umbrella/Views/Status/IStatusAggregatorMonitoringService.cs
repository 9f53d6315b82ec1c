using System;

namespace velneNex.Umbrella.Views.Status
{
	/// <summary>
	/// Represents a service that monitors the status aggregator.
	/// </summary>
	public interface IStatusAggregatorMonitoringService
	{
		/// <summary>
		/// Starts the monitoring.
		/// </summary>
		/// <returns>A handle that stops the monitoring when disposed.</returns>
		IDisposable Start();
	}
}
