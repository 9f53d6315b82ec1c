// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.System
{
	/// <summary>How a URI or file is to be launched.</summary>
	public sealed class LauncherOptions
	{
		public string ContentType { get; set; }
		public bool DisplayApplicationPicker { get; set; }
		public Uri FallbackUri { get; set; }
		public string PreferredApplicationDisplayName { get; set; }
		public string PreferredApplicationPackageFamilyName { get; set; }
		public bool TreatAsUntrusted { get; set; }
		public LauncherUIOptions UI { get; } = new LauncherUIOptions();
	}
}
