// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Foundation;

namespace Windows.Storage.Streams
{
	/// <summary>A sequence of bytes to write.</summary>
	public interface IOutputStream : IDisposable
	{
		IAsyncOperationWithProgress<uint, uint> WriteAsync(IBuffer buffer);
		IAsyncOperation<bool> FlushAsync();
	}
}
