/*
 * Starts a service, and Start returns an IDisposable for that run.
 */
namespace velneNex.Umbrella.Views.Contracts
{
	using System;

	public interface IScreenPropertiesService
	{
		IDisposable Start();
	}
}
