using System;
using System.Reactive;
using System.Reactive.Concurrency;

namespace velneNex.Umbrella.WinRT.Utilities.Presentation.Settings
{
	/// <summary>
	/// Provides essentials request management methods to a <see cref="SettingsPanel"/>.
	/// </summary>
	public class SettingsPanelController : ISettingsPanelController
	{
		/// <summary>
		/// Gets or sets a delegate that will be able to close the settings panel.
		/// </summary>
		public Action ClosePanelAction { get; set; }

		/// <summary>
		/// Gets or sets the default dispatcher.
		/// </summary>
		public IScheduler Dispatcher { get; set; }

		/// <summary>
		/// Closes the settings panel modal UI
		/// </summary>
		public void ClosePanel()
		{
			// This throws if ClosePanelAction was never assigned.
			this.ClosePanelAction();
		}

		/// <summary>
		/// Closes the settings panel modal UI
		/// </summary>
		public IAsyncValue<Unit> ClosePanelAsync()
		{
			// The close action is deferred and then run on Dispatcher, so both properties must be
			// set before this is called.
			return AsyncValue.DeferredStart(this.ClosePanelAction, this.Dispatcher);
		}
	}
}
