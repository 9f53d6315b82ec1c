using System;
using System.Linq;
using System.Reactive;
using Windows.UI.Popups;
using velneNex.Umbrella.Presentation.Light;

namespace velneNex.Umbrella.WinRT.Utilities.Core.Services.SettingsCharmFlyout
{
	/// <summary>
	/// Represents a service that handles the creation and display of command flyout.
	/// </summary>
	public interface ISettingsCharmFlyoutService
	{
		/// <summary>
		/// Registers a command ia a <see cref="ISettingsCommandFlyoutBuilder"/>.
		/// </summary>
		/// <param name="builder">Defines the builder to receive the registration.</param>
		/// <returns>The handle associated with the command registration.</returns>
		IDisposable RegisterCommand(Action<ISettingsCommandFlyoutBuilder> builder);

		/// <summary>
		/// Registers a view model type to be presented by a flyout view type.
		/// </summary>
		/// <param name="viewModelType">The targeted view model type.</param>
		/// <param name="viewType">The targeted view type.</param>
		void RegisterView(Type viewModelType, Type viewType);

		/// <summary>
		/// Gets an observable value to observe the flyout active state.
		/// </summary>
		/// <typeparam name="T">The type of the flyout.</typeparam>
		IObservable<bool> ObserveActive<T>() where T : ViewModelBase;

		/// <summary>
		/// Gets an observable value to observe the flyout active state from a specific setting ID.
		/// </summary>
		/// <param name="settingId">The flyout ID.</param>
		IObservable<bool> ObserveActive(string settingId);

		/// <summary>
		/// Gets an observable value to observe the panel's active state.
		/// </summary>
		IObservable<bool> ObserveActive();

		/// <summary>
		/// Requests the opening of a flyout from its setting ID.
		/// </summary>
		/// <param name="settingId">The flyout ID.</param>
		/// <param name="showIndependant">Determines if the setting flyout should be displayed independantly from the panel.</param>
		IAsyncValue<Unit> OpenSettingFlyoutFromSettingIdAsync(string settingId, bool showIndependant = false);

		/// <summary>
		/// Requests the opening of a flyout of the specified type.
		/// </summary>
		/// <typeparam name="T">The targeted flyout type.</typeparam>
		/// <param name="showIndependant">Determines if the setting flyout should be displayed independantly from the panel.</param>
		IAsyncValue<Unit> OpenSettingFlyoutAsync<T>(bool showIndependant = false) where T : ViewModelBase;

		/// <summary>
		/// Closes the panel.
		/// </summary>
		IAsyncValue<Unit> DeactivatePanelAsync();

		/// <summary>
		/// Opens the panel.
		/// </summary>
		IAsyncValue<Unit> OpenSettingPanelAsync();
	}
}
