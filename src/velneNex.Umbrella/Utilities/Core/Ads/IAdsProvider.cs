using velneNex.Umbrella.Utilities.Core.Ads.Entity;
namespace velneNex.Umbrella.Utilities.Core.Ads
{
	/// <summary>
	/// Provides a single ad on request.
	/// </summary>
	public interface IAdsProvider
	{
		/// <summary>
		/// Gets an ad served by the provider.
		/// </summary>
		/// <param name="configuration">An optionally used configuration parameter.</param>
		IAsyncValue<AdDefinition> GetAd(object configuration = null);
	}
}
