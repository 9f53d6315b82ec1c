// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Foundation;

namespace Windows.UI.Input
{
	public struct ManipulationDelta
	{
		public Point Translation;
		public float Scale;
		public float Rotation;
	}
}
