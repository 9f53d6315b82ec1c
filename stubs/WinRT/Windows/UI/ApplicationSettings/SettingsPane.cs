// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.ApplicationSettings
{
	/// <summary>The settings pane (a charm the phone does not have): asking for it gives nothing to show.</summary>
	public sealed class SettingsPane
	{
		private SettingsPane()
		{
		}

		public static SettingsPane GetForCurrentView() => new SettingsPane();
	}
}
