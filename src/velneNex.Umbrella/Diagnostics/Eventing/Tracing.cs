using System;
using System.Collections.Concurrent;

namespace velneNex.Umbrella.Diagnostics.Eventing
{
	/// <summary>
	/// Gives the trace providers, one per provider id.
	/// </summary>
	public static class Tracing
	{
		private static readonly ConcurrentDictionary<Guid, IEventProvider> _providers = new ConcurrentDictionary<Guid, IEventProvider>();

		/// <summary>
		/// Returns the provider with the given id. It is an event source named
		/// "velneNex-Umbrella-{id}", enabled by the event listeners (or tracing tools) that ask for it.
		/// </summary>
		public static IEventProvider Get(Guid providerId)
		{
			return _providers.GetOrAdd(providerId, id => new EventSourceProvider(id));
		}
	}
}
