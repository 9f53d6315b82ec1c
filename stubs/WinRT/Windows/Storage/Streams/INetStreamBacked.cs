// Part of the stand-in for the Windows Runtime.
using System.IO;

namespace Windows.Storage.Streams
{
	/// <summary>A stand-in stream that is a view on a .NET <see cref="System.IO.Stream"/>.</summary>
	internal interface INetStreamBacked
	{
		Stream Stream { get; }
	}
}
