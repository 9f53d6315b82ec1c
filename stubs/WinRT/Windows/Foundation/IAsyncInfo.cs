// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.Foundation
{
	/// <summary>What every asynchronous action or operation offers.</summary>
	public interface IAsyncInfo
	{
		uint Id { get; }
		AsyncStatus Status { get; }
		Exception ErrorCode { get; }
		void Cancel();
		void Close();
	}
}
