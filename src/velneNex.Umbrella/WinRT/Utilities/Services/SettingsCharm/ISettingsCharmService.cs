using velneNex.Umbrella.Presentation.Light;
using System;
using System.Linq;
using System.Reactive;
using System.Windows.Input;

namespace velneNex.Umbrella.WinRT.Utilities.Services.SettingsCharm
{
	/// <summary>
	///		Allows to interact with the Settings Charm.
	/// </summary>
	public interface ISettingsCharmService
	{
		/// <summary>
		///		Registers a command to be displayed in the Settings Charm.
		/// </summary>
		/// <param name="builder">A builder for the command registration.</param>
		/// <returns>A disposable instance allowing to unregister the command (initially registered by using this method).</returns>
		IDisposable RegisterCommand(Action<ISettingsCommandBuilder> builder);

		/// <summary>
		/// Obtains an observable from the direct 'on the command got clicked' entry.
		/// </summary>
		IObservable<Unit> ObserveCommand(ViewModelBase viewModel);

		/// <summary>
		///		Gets an observable of the 'active' state of the panel associated with a given <paramref Name="viewModel"/>.
		/// </summary>
		/// <param name="viewModel">The view model to lookup.</param>
		/// <returns>An observable of the active state of the panel associated with a given <paramref Name="viewModel"/> state.</returns>
		IObservable<bool> ObserveActive(ViewModelBase viewModel);

		/// <summary>
		///		Gets an observable of the 'active' state of a panel id.
		/// </summary>
		/// <param name="settingId">The setting id to lookup.</param>
		/// <returns>An observable of the active state of the panel associated with a given setting id.</returns>
		IObservable<bool> ObserveActive(string settingId);

		/// <summary>
		///		Get an observable of the active state of any register panels.
		/// </summary>
		IObservable<IActiveSetting> ObserveActive();

		/// <summary>
		///		Opens the designated Sign In settings panel.
		/// </summary>
		void OpenSignInPanel();

		/// <summary>
		///		Opens the designated Sign Up settings panel.
		/// </summary>
		void OpenSignUpPanel();

		/// <summary>
		/// Allows to open a settings panel provided a setting id.
		/// </summary>
		/// <param name="setting">The id of the setting to launch.</param>
		[Obsolete("Prefer OpenSettingPanelFromSettingIdAsync")]
		void OpenSettingPanelFromSettingId(string setting);

		/// <summary>
		/// Allows to open a settings panel provided a setting id.
		/// </summary>
		/// <param name="settingId">The id of the setting to launch.</param>
		IAsyncValue<Unit> OpenSettingPanelFromSettingIdAsync(string settingId);

		/// <summary>
		/// Closes the 'Active' panel by invoking the help back.
		/// </summary>
		[Obsolete("Prefer DeactivatePanelAsync")]
		void DeactivatePanel();

		/// <summary>
		/// Closes the 'Active' panel by invoking the help back.
		/// </summary>
		IAsyncValue<Unit> DeactivatePanelAsync();

		/// <summary>
		///		Deprecated, please bind a setting command that will open the panel. 
		/// </summary>
		[Obsolete("Prefer OpenSettingPanelAsync")]
		void OpenSettingPanel();

		/// <summary>
		///		Deprecated, please bind a setting command that will open the panel. 
		/// </summary>
		IAsyncValue<Unit> OpenSettingPanelAsync();
	}

	/// <summary>
	///		A builder to create a SettingsCommand.
	/// </summary>
	public interface ISettingsCommandBuilder
	{
		/// <summary>
		/// Gets or sets an action to lookup the unique id of a setting.
		/// </summary>
		Func<string> SettingIdGetter { get; set; }

		/// <summary>
		/// Gets or sets an action to lookup the name of a setting.
		/// </summary>
		Func<string> NameGetter { get; set; }

		/// <summary>
		/// Gets or sets the <see cref="ViewModelBase"/> to associate
		/// with the panel.
		/// </summary>
		ViewModelBase ViewModelInstance { get; set; }

		/// <summary>
		/// Gets or sets an action to lookup the visibility of a setting.
		/// </summary>
		Func<IObservable<bool>> VisibilityObservable { get; set; }

		/// <summary>
		/// Gets or sets an action to lookup the SettingCommand to associate with this setting.
		/// </summary>
		Func<ICommand> CommandGetter { get; set; }
	}

	/// <summary>
	/// Encapsulate the active state of a panel.
	/// </summary>
	public interface IActiveSetting
	{
		/// <summary>
		/// Gets a boolean indicating whether the
		/// associated panel is active.
		/// </summary>
		bool IsActive { get; }

		/// <summary>
		/// Gets the associated ViewModelBase.
		/// </summary>
		ViewModelBase ViewModel { get; }
	}
}
