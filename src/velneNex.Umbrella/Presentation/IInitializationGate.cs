/*
 * Exposes a gate's byte-sized status and an event raised when the status changes.
 */
using System;

namespace velneNex.Umbrella.Presentation
{
	public enum GateStatus : byte
	{
		Closed,
		Opened,
		Destroyed = 255
	}

	public interface IInitializationGate
	{
		GateStatus Status { get; }

		event EventHandler GateStatusChanged;
	}
}
