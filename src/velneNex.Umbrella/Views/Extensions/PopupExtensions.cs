using System;
using System.Reactive;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls.Primitives;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Views.Extensions;

namespace velneNex.Umbrella.Views.Extensions
{
    /// <summary>
	/// Popup extensions.
	/// </summary>
    public static class PopupExtensions
    {
	# if WINDOWS_PHONE_APP

		/// <summary>
		/// Observes the closed event as an IObservable
		/// </summary>
		/// <returns>The closed.</returns>
		/// <param name="popup">Popup.</param>
		/// <param name="options">Options.</param>
		public static IObservable<Unit> ObserveClosed(this Popup popup, FrameworkElementExtensions.UiEventSubscriptionsOptions options = FrameworkElementExtensions.UiEventSubscriptionsOptions.Default)
        {
			return FrameworkElementExtensions.FromEventPattern<EventHandler<object>, object>(h => popup.Closed += h, h => popup.Closed -= h, popup, options).SelectUnit();
        }
    #endif
    }
}
