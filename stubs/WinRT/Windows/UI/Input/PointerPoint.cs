// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Foundation;

namespace Windows.UI.Input
{
	/// <summary>
	/// Unlike WinRT's, it lacks Timestamp, FrameId and IsInContact.
	/// </summary>
	public sealed class PointerPoint
	{
		internal PointerPoint(uint pointerId, Point position, Point rawPosition, PointerPointProperties properties)
		{
			PointerId = pointerId;
			Position = position;
			RawPosition = rawPosition;
			Properties = properties ?? new PointerPointProperties();
		}

		public uint PointerId { get; }

		public Point Position { get; }

		public Point RawPosition { get; }

		public PointerPointProperties Properties { get; }
	}
}
