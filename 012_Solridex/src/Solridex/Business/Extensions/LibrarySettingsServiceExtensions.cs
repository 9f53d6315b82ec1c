using System.Reactive.Linq;
using velneNex.Umbrella.Services.Contract.Settings;

namespace Solridex.Business.Extensions
{
	public static class LibrarySettingsServiceExtensions
	{
		/// <summary>
		/// The text stored under a key, or null; waits for the settings store to answer.
		/// </summary>
		public static string GetSetting(this ISettingsService<string> settingsService, string key)
		{
			return settingsService.GetValue<string>(key, () => (string)null).FirstAsync().Wait();
		}

		/// <summary>
		/// Stores a text under a key; waits for the settings store to write it.
		/// </summary>
		public static void SetSetting(this ISettingsService<string> settingsService, string key, string value)
		{
			settingsService.SetValue(key, value).FirstOrDefaultAsync().Wait();
		}
	}
}
