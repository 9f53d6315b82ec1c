// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml
{
	/// <summary>Debug switches; BindingFailed is raised for binding paths that cannot be read while tracing is on.</summary>
	public sealed class DebugSettings
	{
		internal DebugSettings()
		{
		}

		public bool EnableFrameRateCounter { get; set; }

		public bool IsBindingTracingEnabled { get; set; }

		public event BindingFailedEventHandler BindingFailed;

		internal void ReportBindingFailed(string message)
		{
			if (IsBindingTracingEnabled) BindingFailed?.Invoke(this, new BindingFailedEventArgs(message));
		}
	}
}
