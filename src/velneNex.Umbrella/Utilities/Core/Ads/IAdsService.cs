using System;
using velneNex.Umbrella.Utilities.Core.Ads.Entity;
namespace velneNex.Umbrella.Utilities.Core.Ads
{
	/// <summary>
	/// Provides the essentials methods to manage ads requests.
	/// </summary>
    public interface IAdsService
    {

		/// <summary>
		/// Gets an observable providing dynamically the ads served by the services.
		/// </summary>
		/// <param name="configuration">An optionally used configuration parameter.</param>
		IObservable<AdDefinition> GetAds(object configuration = null);
    }

	/// <summary>
	/// Provides ads rendering to the UI
	/// </summary>
	public interface IAdsServiceInfo
	{
		/// <summary>
		/// Gets a collection of <see cref="FrameworkElement"/> to insert on the empty space provided by the view.
		/// </summary>
		/// <param name="container">Specifies the container features.</param>
		IObservable<global::Windows.UI.Xaml.FrameworkElement> GetViews(AdContainerInfo container);
	}
}
