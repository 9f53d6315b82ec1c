/*
 * Plain data classes for an event manifest: providers with an id and name, each listing events by
 * numeric id and name.
 */
using Windows.Storage;

namespace velneNex.Umbrella.Services.Diagnostics.Eventing
{
	public class Manifest
	{
		public ManifestProvider[] Providers { get; set; }
	}

	public class ManifestProvider
	{
		public string ProviderId { get; set; }

		public string ProviderName { get; set; }

		public ManifestEvent[] Events { get; set; }
	}

	public class ManifestEvent
	{
		public int EventId { get; set; }

		public string EventName { get; set; }
	}
}
