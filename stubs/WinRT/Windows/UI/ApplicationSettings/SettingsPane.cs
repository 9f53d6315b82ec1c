// Part of the stand-in for the Windows Runtime.
namespace Windows.UI.ApplicationSettings
{
	/// <summary>The settings pane (a charm the phone does not have). Only its namespace is used: SettingsCommandBuilder imports it.</summary>
	public sealed class SettingsPane
	{
	}
}
