// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Devices.Input;

namespace Windows.UI.Xaml.Input
{
	/// <summary>A finger, pen or mouse the input came from.</summary>
	public sealed class Pointer
	{
		internal Pointer(uint pointerId, PointerDeviceType pointerDeviceType)
		{
			PointerId = pointerId;
			PointerDeviceType = pointerDeviceType;
		}

		public uint PointerId { get; }

		public PointerDeviceType PointerDeviceType { get; }
	}
}
