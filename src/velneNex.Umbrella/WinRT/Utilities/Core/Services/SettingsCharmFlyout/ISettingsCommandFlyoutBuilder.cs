using System;
using System.Windows.Input;
using velneNex.Umbrella.Presentation.Light;

namespace velneNex.Umbrella.WinRT.Utilities.Core.Services.SettingsCharmFlyout
{
	/// <summary>
	/// Represents a command flyout builder with its registered commands.
	/// </summary>
	public interface ISettingsCommandFlyoutBuilder
	{
		/// <summary>
		/// Gets or sets the settings ID getter.
		/// </summary>
		Func<string> SettingIdGetter { get; set; }

		/// <summary>
		/// Gets or sets the name getter.
		/// </summary>
		Func<string> NameGetter { get; set; }

		/// <summary>
		/// Gets or sets the targeted view model type.
		/// </summary>
		Type ViewModelType { get; set; }

		/// <summary>
		/// Gets or sets the visibility observable.
		/// </summary>
		Func<IObservable<bool>> VisibilityObservable { get; set; }

		/// <summary>
		/// Gets or sets the command getter.
		/// </summary>
		Func<ICommand> CommandGetter { get; set; }
	}
}
