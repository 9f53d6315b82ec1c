// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Devices.Input;

namespace Windows.UI.Xaml.Input
{
	/// <summary>A finger, pen or mouse the input came from.</summary>
	public sealed class Pointer
	{
		private Pointer()
		{
		}

		public bool IsInContact { get; }

		public PointerDeviceType PointerDeviceType { get; }
	}
}
