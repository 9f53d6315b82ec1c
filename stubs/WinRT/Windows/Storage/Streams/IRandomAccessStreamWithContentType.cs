// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.Storage.Streams
{
	/// <summary>A random-access stream that knows the MIME type of its content.</summary>
	public interface IRandomAccessStreamWithContentType : IRandomAccessStream, IDisposable, IInputStream, IOutputStream, IContentTypeProvider
	{
	}
}
