// Part of the stand-in for the Windows Runtime.
using Windows.Storage.Streams;

namespace System.IO
{
	/// <summary>Bridges between Windows Runtime streams and .NET streams; both sides see the same bytes.</summary>
	public static class WindowsRuntimeStreamExtensions
	{
		/// <summary>
		/// Only streams built by this stub's adapters give back a .NET stream, the very one they
		/// wrap, and any other Windows Runtime stream throws, whereas .NET wraps any.
		/// </summary>
		public static Stream AsStreamForRead(this IInputStream windowsRuntimeStream) => AsStream(windowsRuntimeStream);

		public static Stream AsStreamForWrite(this IOutputStream windowsRuntimeStream) => AsStream(windowsRuntimeStream);

		public static Stream AsStream(this IRandomAccessStream windowsRuntimeStream) => AsStream((object)windowsRuntimeStream);

		public static IInputStream AsInputStream(this Stream stream)
		{
			if (stream == null) throw new ArgumentNullException(nameof(stream));
			if (!stream.CanRead) throw new NotSupportedException("The stream cannot be read.");
			return new NetStreamAdapter(stream);
		}

		public static IRandomAccessStream AsRandomAccessStream(this Stream stream)
		{
			if (stream == null) throw new ArgumentNullException(nameof(stream));
			if (!stream.CanSeek) throw new NotSupportedException("The stream does not support seeking.");
			return new NetStreamAdapter(stream);
		}

		private static Stream AsStream(object windowsRuntimeStream)
		{
			if (windowsRuntimeStream == null) throw new ArgumentNullException(nameof(windowsRuntimeStream));
			if (windowsRuntimeStream is INetStreamBacked backed) return backed.Stream;
			throw new NotSupportedException("The stream does not come from this runtime.");
		}
	}
}
