using System;

namespace velneNex.Umbrella.WinRT.Utilities.Presentation.Settings
{
	/// <summary>
	/// Provider of panel controll actions.
	/// </summary>
	/// <remarks>
	/// Provides the per panel service 'has been opened' that will allow to link a logical panel to its actual opening.
	/// Also allows to provide the opening and closing mecanism to the panel itself, allowing to "touch" the panel before or after it's actual opening
	/// (This mecannism can be extended by mix-ins).
	/// </remarks>
	public interface ISettingsPanelController
	{
		/// <summary>
		/// Closes the panel.
		/// </summary>
		[System.Obsolete("Use ClosePanelAsync")]
		void ClosePanel();

		/// <summary>
		/// Closes the panel.
		/// </summary>
		IAsyncValue<System.Reactive.Unit> ClosePanelAsync();
	}
}
