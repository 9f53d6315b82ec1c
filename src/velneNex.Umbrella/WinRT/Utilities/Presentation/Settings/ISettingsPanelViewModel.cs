using System.Linq;

namespace velneNex.Umbrella.WinRT.Utilities.Presentation.Settings
{
	/// <summary>
	/// Allows to create a Settings panel (e.g Settings Flyout), from a view model.
	/// </summary>
	public interface ISettingsPanelViewModel
	{
		/// <summary>
		/// Gets or sets the <see cref="ISettingsPanelController"/> to control the appearance of the Settings Panel.
		/// </summary>
		ISettingsPanelController SettingsPanelController { get; set; }
	}
}
