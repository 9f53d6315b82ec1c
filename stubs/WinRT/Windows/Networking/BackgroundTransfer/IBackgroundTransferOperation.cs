// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.Networking.BackgroundTransfer
{
	/// <summary>A download or upload run by the background transfer service.</summary>
	public interface IBackgroundTransferOperation
	{
		Guid Guid { get; }
		string Method { get; }
		BackgroundTransferPriority Priority { get; set; }
	}
}
