// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Foundation;

namespace Windows.Storage.Streams
{
	/// <summary>A sequence of bytes to read.</summary>
	public interface IInputStream : IDisposable
	{
	}
}
