// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.Storage.Streams
{
	/// <summary>A stream with a position and a size, read and written at any place.</summary>
	public interface IRandomAccessStream : IDisposable, IInputStream, IOutputStream
	{
		ulong Position { get; }
		ulong Size { get; set; }
		IInputStream GetInputStreamAt(ulong position);
		void Seek(ulong position);
		IRandomAccessStream CloneStream();
	}
}
