/*
 * Lets any setting provider be wrapped fluently in a CachedSettingProvider; each call builds a new
 * wrapper with its own empty cache.
 */
using System.Reactive.Concurrency;
using velneNex.Umbrella.Services.Contract.Settings;
using velneNex.Umbrella.Services.Settings;

namespace velneNex.Umbrella.Services.Settings
{
	public static class SettingProviderExtensions
	{
		public static ISettingProvider AsCached(this ISettingProvider provider, IScheduler scheduler)
		{
			return new CachedSettingProvider(provider, scheduler);
		}
	}
}
